/*
 * Manages groups of comparable devices through one contract. Each method forwards its arguments
 * and returns the server's answer. The IEnumerable results are whatever the contract hands back,
 * with no copy taken here.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class DeviceComparableServiceAccess : IDeviceComparableServiceAccess
    {
        private readonly IWcfDeviceComparableService _deviceComparableService;

        public DeviceComparableServiceAccess(IWcfDeviceComparableService deviceComparableService)
        {
            _deviceComparableService = deviceComparableService;
        }

        public void AddDeviceToDeviceComparableGroup(int deviceComparableGroupId, List<int> deviceIds)
        {
            // Despite the singular name, the whole deviceIds list goes to the server's plural call
            // in one request.
            _deviceComparableService.AddDevicesToDeviceComparableGroup(deviceComparableGroupId, deviceIds);
        }

        public void DeleteDeviceComparableByDeviceComparableGroupAndDevice(int deviceComparableGroupId, int deviceId)
        {
            // A single link is removed, chosen by the pair of group id and device id. Other links
            // in the group stay.
            _deviceComparableService.DeleteDeviceComparableByDeviceComparableGroupAndDevice(deviceComparableGroupId, deviceId);
        }

        public void DeleteDeviceComparableGroup(DeviceComparableGroupDto deviceComparableGroupDto)
        {
            // The whole group DTO is sent, so the server picks which fields identify the group.
            _deviceComparableService.DeleteDeviceComparableGroup(deviceComparableGroupDto);
        }

        public IEnumerable<DeviceComparableGroupDto> GetAllComparableGroups()
        {
            return _deviceComparableService.GetAllComparableGroups();
        }

        public IEnumerable<DeviceComparableGroupDto> GetAllDeviceComparableGroupsForDevice(int deviceId)
        {
            return _deviceComparableService.GetAllDeviceComparableGroupsForDevice(deviceId);
        }

        public IEnumerable<DeviceDto> GetAllDevicesInDeviceComparableGroup(int deviceComparableGroupId)
        {
            return _deviceComparableService.GetAllDevicesInDeviceComparableGroup(deviceComparableGroupId);
        }

        public DeviceComparableGroupDto SaveDeviceComparableGroup(DeviceComparableGroupDto deviceComparableGroupDto)
        {
            return _deviceComparableService.SaveDeviceComparableGroup(deviceComparableGroupDto);
        }
    }
}
