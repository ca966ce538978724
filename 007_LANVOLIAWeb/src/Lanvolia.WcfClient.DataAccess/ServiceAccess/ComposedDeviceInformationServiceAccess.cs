/*
 * Fetches the data needed to build the add and edit forms for a composed device, one pass-through
 * call each to the composed device information contract.
 */
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class ComposedDeviceInformationServiceAccess : IComposedDeviceInformationServiceAccess
    {
        private readonly IWcfComposedDeviceInformationService _composedDeviceInformationService;

        public ComposedDeviceInformationServiceAccess(IWcfComposedDeviceInformationService composedDeviceInformationService)
        {
            _composedDeviceInformationService = composedDeviceInformationService;
        }

        public AddComposedDeviceInformationResponseDto GetInformationToAddComposedDevice()
        {
            return _composedDeviceInformationService.GetInformationToAddComposedDevice();
        }

        public EditComposedDeviceInformationResponseDto GetInformationToEditComposedDevice(int deviceId)
        {
            // The device id is sent unchanged, and the response is returned as the server built
            // it.
            return _composedDeviceInformationService.GetInformationToEditComposedDevice(deviceId);
        }
    }
}
