/*
 * Passes composed device calls to one contract, mostly unchanged. The single-device lookup is
 * served by the batch call rather than a call of its own.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class ComposedDeviceServiceAccess : IComposedDeviceServiceAccess
    {
        private readonly IWcfComposedDeviceService _composedDeviceService;

        public ComposedDeviceServiceAccess(IWcfComposedDeviceService composedDeviceService)
        {
            _composedDeviceService = composedDeviceService;
        }

        public bool DeviceHasNoUniqueIdentity(DeviceIdentityInformationDto deviceIdentityInformation)
        {
            return _composedDeviceService.DeviceHasNoUniqueIdentity(deviceIdentityInformation);
        }

        public ComposedDeviceDto GetComposedDeviceByDeviceId(int deviceId, AdditionalDeviceInformationSelectorEnum selector)
        {
            // Wraps the one id in a list, for example 42 becomes { 42 }, and takes the first
            // device the server returns. If the list comes back empty, the result is null. If the
            // server returns null instead of a list, FirstOrDefault throws ArgumentNullException.
            return _composedDeviceService.GetComposedDevicesForDeviceIds(new List<int> { deviceId }, selector).FirstOrDefault();
        }

        public IList<ComposedDeviceDto> GetComposedDevicesByDeviceIds(IList<int> deviceIds, AdditionalDeviceInformationSelectorEnum selector)
        {
            return _composedDeviceService.GetComposedDevicesForDeviceIds(deviceIds, selector);
        }

        public IList<ComposedDeviceDto> SaveMultipleComposedDevices(List<SaveComposedDeviceRequestDto> requestDtos)
        {
            // Many devices are saved in one server call, and the saved devices come back as the
            // server returns them.
            return _composedDeviceService.SaveComposedDeviceMassData(requestDtos);
        }

        public IList<ComposedDeviceDto> GetComposedDevicesForMassEdit(List<int> deviceIds)
        {
            return _composedDeviceService.GetComposedDevicesForMassEdit(deviceIds);
        }

        public ComposedDeviceDto SaveComposedDevice(SaveComposedDeviceRequestDto device)
        {
            return _composedDeviceService.SaveComposedDevice(device);
        }
    }
}
