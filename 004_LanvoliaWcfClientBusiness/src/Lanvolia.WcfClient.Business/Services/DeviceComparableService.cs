/*
 * Gives the business layer access to device comparable groups. Each call is forwarded to the
 * injected service access object, and AutoMapper converts between client entities and WCF DTOs.
 * Single entities go through the static Mapper, and collections go through the Map extension with
 * DTO and entity type arguments. Group ids, device ids and id lists pass through unchanged.
 */
namespace Lanvolia.WcfClient.Business.Services
{
    using System.Collections.Generic;
    using AutoMapper;
    using Autofac;
    using Interfaces;
    using Lanvolia.Common.Validation;
    using Lanvolia.WcfClient.Common;
    using Lanvolia.WcfClient.Common.Entities.Devices;
    using Lanvolia.WcfClient.Common.Extensions;
    using Lanvolia.WcfClient.DataAccess.Interfaces;
    using Lanvolia.WcfDto.Dtos;

    public class DeviceComparableService : ServiceBase, IDeviceComparableService
    {
        /// <summary>
        /// Set once in the constructor and used by every method. The class keeps no other fields,
        /// so its methods can be called in any order.
        /// </summary>
        private readonly IDeviceComparableServiceAccess _deviceComparableServiceAccess;

        public DeviceComparableService(IDeviceComparableServiceAccess deviceComparableServiceAccess)
        {
            _deviceComparableServiceAccess = deviceComparableServiceAccess;
        }

        public void AddDevicesToDeviceComparableGroup(int deviceComparableGroupId, List<int> deviceIds)
        {
            // The whole id list goes to a single access call, even though that call's name is
            // singular. The list is not split, and it is not checked for duplicates or for being
            // empty here.
            _deviceComparableServiceAccess.AddDeviceToDeviceComparableGroup(deviceComparableGroupId, deviceIds);
        }

        public void DeleteDeviceComparableByDeviceComparableGroupAndDevice(int deviceComparableGroupId, int deviceId)
        {
            _deviceComparableServiceAccess.DeleteDeviceComparableByDeviceComparableGroupAndDevice(deviceComparableGroupId, deviceId);
        }

        public void DeleteDeviceComparableGroup(DeviceComparableGroup deviceComparableGroup)
        {
            // The group is mapped to its DTO before deletion, so the access call gets a DTO and
            // never the client entity.
            _deviceComparableServiceAccess.DeleteDeviceComparableGroup(Mapper.Map<DeviceComparableGroup, DeviceComparableGroupDto>(deviceComparableGroup));
        }

        public IList<DeviceComparableGroup> GetAllComparableGroups()
        {
            return _deviceComparableServiceAccess.GetAllComparableGroups().Map<DeviceComparableGroupDto, DeviceComparableGroup>();
        }

        public IList<DeviceComparableGroup> GetAllDeviceComparableGroupsForDevice(int deviceId)
        {
            return _deviceComparableServiceAccess.GetAllDeviceComparableGroupsForDevice(deviceId).Map<DeviceComparableGroupDto, DeviceComparableGroup>();
        }

        public IEnumerable<Device> GetAllDevicesInDeviceComparableGroup(int deviceComparableGroupId)
        {
            return _deviceComparableServiceAccess.GetAllDevicesInDeviceComparableGroup(deviceComparableGroupId).Map<DeviceDto, Device>();
        }

        public DeviceComparableGroup SaveDeviceComparableGroup(DeviceComparableGroup deviceComparableGroup)
        {
            // The saved group comes back as a new entity mapped from the DTO that the access call
            // returns. The argument object is not written back here, so callers must use the
            // return value.
            return Mapper.Map<DeviceComparableGroupDto, DeviceComparableGroup>(_deviceComparableServiceAccess.SaveDeviceComparableGroup(Mapper.Map<DeviceComparableGroup, DeviceComparableGroupDto>(deviceComparableGroup)));
        }
    }
}
