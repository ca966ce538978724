/*
 * Contract for fetching the data needed to add a composed device, or to edit one identified by its
 * device id.
 */
using Lanvolia.WcfDto.Dtos.Response;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IComposedDeviceInformationServiceAccess : IServiceAccess
    {
        AddComposedDeviceInformationResponseDto GetInformationToAddComposedDevice();
        EditComposedDeviceInformationResponseDto GetInformationToEditComposedDevice(int deviceId);
    }
}
