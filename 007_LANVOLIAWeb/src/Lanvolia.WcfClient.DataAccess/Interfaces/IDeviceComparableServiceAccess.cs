/*
 * Declares the management of device comparable groups: saving and deleting groups, listing all
 * groups or those holding a device, and adding or removing devices. Devices are added in batches
 * by id list but removed one device id at a time.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IDeviceComparableServiceAccess : IServiceAccess
    {
        void AddDeviceToDeviceComparableGroup(int deviceComparableGroupId, List<int> deviceIds);
        void DeleteDeviceComparableByDeviceComparableGroupAndDevice(int deviceComparableGroupId, int deviceId);
        void DeleteDeviceComparableGroup(DeviceComparableGroupDto deviceComparableGroupDto);
        IEnumerable<DeviceComparableGroupDto> GetAllComparableGroups();
        IEnumerable<DeviceComparableGroupDto> GetAllDeviceComparableGroupsForDevice(int deviceId);
        IEnumerable<DeviceDto> GetAllDevicesInDeviceComparableGroup(int deviceComparableGroupId);
        DeviceComparableGroupDto SaveDeviceComparableGroup(DeviceComparableGroupDto deviceComparableGroupDto);
    }
}
