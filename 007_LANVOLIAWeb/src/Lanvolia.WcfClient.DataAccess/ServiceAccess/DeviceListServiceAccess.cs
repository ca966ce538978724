/*
 * Manages device lists for nodes through one contract. Save decides between creating a list and
 * renaming one. Every other method is a direct pass-through.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class DeviceListServiceAccess : IDeviceListServiceAccess
    {
        private readonly IWcfDeviceListService _deviceListService;

        public DeviceListServiceAccess(IWcfDeviceListService deviceListService)
        {
            _deviceListService = deviceListService;
        }

        public DeviceListDto AddDeviceList(DeviceListDto dto)
        {
            return _deviceListService.AddDeviceList(dto);
        }

        public void DeleteDeviceList(DeviceListDto dto)
        {
            _deviceListService.DeleteDeviceList(dto);
        }

        public DeviceListResponseDto GetAllDeviceListItemsForDeviceList(int deviceListId)
        {
            return _deviceListService.GetAllDeviceListItemsForDeviceList(deviceListId);
        }

        public IEnumerable<DeviceListDto> GetDeviceListsForNode(int nodeId)
        {
            return _deviceListService.GetDeviceListsForNode(nodeId);
        }

        public DeviceListDto SaveDeviceList(DeviceListDto dto)
        {
            // A DTO with no Id is created in full. One with an Id, for example 7 with name
            // "Panel", only becomes UpdateDeviceListName(7, "Panel"), so its other fields are not
            // sent. A null dto throws NullReferenceException.
            return dto.Id == null ? _deviceListService.AddDeviceList(dto) : _deviceListService.UpdateDeviceListName(dto.Id.Value, dto.DeviceListName);
        }

        public bool HasDeviceListsForNode(int nodeId)
        {
            return _deviceListService.HasDeviceListsForNode(nodeId);
        }
    }
}
