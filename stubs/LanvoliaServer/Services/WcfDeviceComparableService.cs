// Stand-in of the Lanvolia server: IWcfDeviceComparableService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfDeviceComparableService : IWcfDeviceComparableService
    {
        public void AddDevicesToDeviceComparableGroup(int deviceComparableGroupId, IList<int> deviceIds)
        {
            DeviceComparableGroupDto group = Store.Get<DeviceComparableGroupDto>(deviceComparableGroupId) ?? throw new ArgumentException("Unknown comparable group " + deviceComparableGroupId);
            foreach (int deviceId in deviceIds.Where(id => !Store.All<DeviceComparableDto>().Any(c => c.ComparableGroup.Id == deviceComparableGroupId && c.Device.Id == id)))
            {
                Store.Save(new DeviceComparableDto { ComparableGroup = group, Device = WcfDeviceService.Device(deviceId) });
            }
        }

        public void DeleteDeviceComparableByDeviceComparableGroupAndDevice(int deviceComparableGroupId, int deviceId)
        {
            Store.All<DeviceComparableDto>().Where(c => c.ComparableGroup.Id == deviceComparableGroupId && c.Device.Id == deviceId).ToList().ForEach(Store.Delete);
        }

        public void DeleteDeviceComparableGroup(DeviceComparableGroupDto deviceComparableGroupDto)
        {
            Store.All<DeviceComparableDto>().Where(c => c.ComparableGroup.Id == deviceComparableGroupDto.Id).ToList().ForEach(Store.Delete);
            Store.Delete(deviceComparableGroupDto);
        }

        public IList<DeviceComparableGroupDto> GetAllComparableGroups() => Store.All<DeviceComparableGroupDto>().ToList();

        public IList<DeviceComparableGroupDto> GetAllDeviceComparableGroupsForDevice(int deviceId) => Store.All<DeviceComparableDto>().Where(c => c.Device.Id == deviceId).Select(c => Store.Get<DeviceComparableGroupDto>(c.ComparableGroup.Id)).Distinct().ToList();

        public IList<DeviceDto> GetAllDevicesInDeviceComparableGroup(int deviceComparableGroupId) => Store.All<DeviceComparableDto>().Where(c => c.ComparableGroup.Id == deviceComparableGroupId).Select(c => Store.Get<DeviceDto>(c.Device.Id)).Where(d => d != null).ToList();

        public DeviceComparableGroupDto SaveDeviceComparableGroup(DeviceComparableGroupDto deviceComparableGroupDto) => Store.Save(deviceComparableGroupDto);
    }
}
