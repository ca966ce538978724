/*
 * Declares reads and saves of composed devices, one at a time or in batches, plus a check on a
 * device's identity information. The single and batch reads take an
 * AdditionalDeviceInformationSelectorEnum alongside the ids, while the mass-edit read takes ids
 * alone.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IComposedDeviceServiceAccess : IServiceAccess
    {
        bool DeviceHasNoUniqueIdentity(DeviceIdentityInformationDto deviceIdentityInformation);

        ComposedDeviceDto GetComposedDeviceByDeviceId(
            int deviceId, AdditionalDeviceInformationSelectorEnum selector);

        IList<ComposedDeviceDto> GetComposedDevicesByDeviceIds(
            IList<int> deviceIds, AdditionalDeviceInformationSelectorEnum selector);

        IList<ComposedDeviceDto> SaveMultipleComposedDevices(List<SaveComposedDeviceRequestDto> requestDtos);
        IList<ComposedDeviceDto> GetComposedDevicesForMassEdit(List<int> deviceIds);
        ComposedDeviceDto SaveComposedDevice(SaveComposedDeviceRequestDto device);
    }
}
