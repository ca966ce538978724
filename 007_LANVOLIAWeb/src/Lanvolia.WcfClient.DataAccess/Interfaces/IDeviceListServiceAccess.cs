/*
 * Declares device list management per node: creating, saving and deleting lists, reading one
 * list's items, and checking whether a node has any lists.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IDeviceListServiceAccess : IServiceAccess
    {
        DeviceListDto AddDeviceList(DeviceListDto dto);
        void DeleteDeviceList(DeviceListDto dto);
        DeviceListResponseDto GetAllDeviceListItemsForDeviceList(int deviceListId);
        IEnumerable<DeviceListDto> GetDeviceListsForNode(int nodeId);
        DeviceListDto SaveDeviceList(DeviceListDto dto);
        bool HasDeviceListsForNode(int nodeId);
    }
}
