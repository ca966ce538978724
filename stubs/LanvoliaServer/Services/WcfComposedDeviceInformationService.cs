// Stand-in of the Lanvolia server: IWcfComposedDeviceInformationService over the in-memory Store; calls belong to the Session's user.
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
    public class WcfComposedDeviceInformationService : IWcfComposedDeviceInformationService
    {
        public AddComposedDeviceInformationResponseDto GetInformationToAddComposedDevice()
        {
            return new AddComposedDeviceInformationResponseDto { DeviceClasses = Store.All<DeviceClassDto>().ToList(), DeviceTypes = Store.All<DeviceTypeDto>().ToList(), Manufacturers = Store.All<ManufacturerDto>().ToList() };
        }

        public EditComposedDeviceInformationResponseDto GetInformationToEditComposedDevice(int deviceId)
        {
            DeviceDto device = Store.Get<DeviceDto>(deviceId);
            return new EditComposedDeviceInformationResponseDto
            {
                MaybeDevice = new MaybeDeviceDto { IsDeleted = device == null, ExistingDevice = device == null ? null : WcfDeviceService.Composed(device), DeletedDevice = device == null ? new WcfDeviceService().GetHistoryForDevice(deviceId).FirstOrDefault() : null },
                DeviceClasses = Store.All<DeviceClassDto>().ToList(), DeviceTypes = Store.All<DeviceTypeDto>().ToList(), Manufacturers = Store.All<ManufacturerDto>().ToList(),
            };
        }
    }
}
