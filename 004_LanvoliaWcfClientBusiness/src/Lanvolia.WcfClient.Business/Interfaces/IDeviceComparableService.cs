/*
 * Declares comparable-group management: saving and deleting groups, adding devices by id list,
 * removing one device from a group, and listing groups overall, per device, or the devices in one
 * group.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Business.Interfaces
{
    public interface IDeviceComparableService
    {
        void AddDevicesToDeviceComparableGroup(int deviceComparableGroupId, List<int> deviceIds);

        /// <summary>
        /// Identifies the entry by both group id and device id, so removal targets one device in
        /// one group.
        /// </summary>
        void DeleteDeviceComparableByDeviceComparableGroupAndDevice(int deviceComparableGroupId, int deviceId);

        void DeleteDeviceComparableGroup(DeviceComparableGroup deviceComparableGroup);

        IList<DeviceComparableGroup> GetAllComparableGroups();

        IList<DeviceComparableGroup> GetAllDeviceComparableGroupsForDevice(int deviceId);

        IEnumerable<Device> GetAllDevicesInDeviceComparableGroup(int deviceComparableGroupId);

        DeviceComparableGroup SaveDeviceComparableGroup(DeviceComparableGroup deviceComparableGroup);
    }
}
