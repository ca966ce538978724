/*
 * Saves, loads and checks composed devices for the client, converting between ComposedDevice
 * entities and ComposedDeviceDto with AutoMapper and calling the injected
 * IComposedDeviceServiceAccess. Both save paths push the DTOs returned by the service into the
 * shared ICacheAndLazyLoadDevices. Preview lookups read that cache instead of the service, so they
 * see the saved state. Detail and pure-data loads differ only in the
 * AdditionalDeviceInformationSelectorEnum value sent, and the async variants run the synchronous
 * loads on the thread pool.
 */
using AutoMapper;
using Lanvolia.WcfClient.Business.Caching;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Enums;
using System.Linq;
using System.Threading.Tasks;
using Evlevel.Common.Extensions;
using ComposedDevice = Lanvolia.WcfClient.Common.Entities.Devices.ComposedDevice;

namespace Lanvolia.WcfClient.Business.Services
{
    public class ComposedDeviceService : ServiceBase, IComposedDeviceService
    {
        private readonly  IComposedDeviceServiceAccess _composedDeviceServiceAccess;
        private readonly  ICacheAndLazyLoadDevices _cacheAndLazyLoadDevices;

        public ComposedDeviceService(IComposedDeviceServiceAccess composedDeviceServiceAccess, ICacheAndLazyLoadDevices cacheAndLazyLoadDevices)
        {
            _composedDeviceServiceAccess = composedDeviceServiceAccess;
            _cacheAndLazyLoadDevices = cacheAndLazyLoadDevices;
        }

        public ComposedDevice SaveComposedDevice(ComposedDevice device, bool doNotCreateQsTask, bool forceSavingEvenIfArticleNumberAndManufacturerIsNotUnique)
        {
            var saveComposedDeviceRequest = new SaveComposedDeviceRequestDto { ComposedDevice = Mapper.Map<ComposedDevice, ComposedDeviceDto>(device), DoNotCreateQsTask = doNotCreateQsTask, ForceSavingEvenIfArticleNumberAndManufacturerIsNotUnique = forceSavingEvenIfArticleNumberAndManufacturerIsNotUnique };

            var composedDeviceDto = _composedDeviceServiceAccess.SaveComposedDevice(saveComposedDeviceRequest);
            // The cache is refreshed from the service's result before mapping, with the single DTO
            // wrapped by AsList for UpdateDevices.
            _cacheAndLazyLoadDevices.UpdateDevices(composedDeviceDto.AsList());

            var mappedComposedDevice = Mapper.Map<ComposedDeviceDto, ComposedDevice>(composedDeviceDto);
            return mappedComposedDevice;
        }

        public System.Collections.Generic.List<ComposedDevice> SaveComposedDevices(System.Collections.Generic.List<ComposedDevice> devices, bool doNotCreateQsTask, bool forceSavingEvenIfArticleNumberAndManufacturerIsNotUnique)
        {
            var saveComposedDeviceRequests = devices.Select(device => new SaveComposedDeviceRequestDto { ComposedDevice = Mapper.Map<ComposedDevice, ComposedDeviceDto>(device), DoNotCreateQsTask = doNotCreateQsTask, ForceSavingEvenIfArticleNumberAndManufacturerIsNotUnique = forceSavingEvenIfArticleNumberAndManufacturerIsNotUnique }).ToList();

            var composedDeviceDtos = _composedDeviceServiceAccess.SaveMultipleComposedDevices(saveComposedDeviceRequests);

            // Results are matched to inputs by position, so this depends on the service returning
            // one DTO per request in request order. The caller's device objects are updated in
            // place, and the same list is returned.
            for (int i = 0; i < devices.Count; i++)
            {
                // The nested Device part is copied first and the whole DTO second, so where both
                // mappings set the same member, the outer DTO's value is the one kept.
                Mapper.Map(composedDeviceDtos[i].Device, devices[i]);
                Mapper.Map(composedDeviceDtos[i], devices[i]);
            }

            _cacheAndLazyLoadDevices.UpdateDevices(composedDeviceDtos.ToList());

            return devices;
        }

        public ComposedDevice GetComposedDeviceForDetailControl(int deviceId)
        {
            var composedDeviceDto = _composedDeviceServiceAccess.GetComposedDeviceByDeviceId(deviceId, AdditionalDeviceInformationSelectorEnum.DeviceDataForDetailShell);

            var mappedComposedDevice = Mapper.Map<ComposedDeviceDto, ComposedDevice>(composedDeviceDto);
            return mappedComposedDevice;
        }

        public void GetComposedDevicePreviewForDetailControlAndAssignIfExists(int deviceId, System.Action<ComposedDevice> action)
        {
            // Reads from the device cache, not the service. When the cache has no entry, the
            // action is never called and nothing else signals the miss.
            var composedDeviceDto = _cacheAndLazyLoadDevices.ByIdForPreview(deviceId);

            var mappedComposedDevice = composedDeviceDto == null ? null : Mapper.Map<ComposedDeviceDto, ComposedDevice>(composedDeviceDto);
            if (mappedComposedDevice != null)
            {
                action(mappedComposedDevice);
            }
        }

        public System.Collections.Generic.IList<ComposedDevice> GetComposedDevicesForMassEdit(System.Collections.Generic.List<int> deviceIds)
        {
            var composedDeviceDtos = _composedDeviceServiceAccess.GetComposedDevicesForMassEdit(deviceIds);

            var mappedComposedDevices = Mapper.Map<System.Collections.Generic.List<ComposedDeviceDto>, System.Collections.Generic.List<ComposedDevice>>(composedDeviceDtos.ToList());
            return mappedComposedDevices;
        }

        public async Task<ComposedDevice> GetComposedDeviceForDetailControlAsync(int deviceId, System.Threading.CancellationToken cancellationToken)
        {
            // The token is handed to Task.Run, which only cancels a task that has not started yet.
            // Once GetComposedDeviceForDetailControl is running, its blocking service call goes on
            // to completion.
            return await Task.Run(() => GetComposedDeviceForDetailControl(deviceId), cancellationToken);
        }

        public ComposedDevice GetComposedDeviceWithPureDeviceData(int deviceId)
        {
            // Same load as the detail variant but with the DeviceInformationOnly selector. A null
            // DTO makes the method return null instead of mapping.
            var composedDeviceDto = _composedDeviceServiceAccess.GetComposedDeviceByDeviceId(deviceId, AdditionalDeviceInformationSelectorEnum.DeviceInformationOnly);
            if (composedDeviceDto != null)
            {
                var mappedComposedDevice = Mapper.Map<ComposedDeviceDto, ComposedDevice>(composedDeviceDto);
                return mappedComposedDevice;
            }

            return null;
        }

        public bool CheckIfManufacturerAndArticleNumberCompositionAlreadyExists(int? deviceId, int manufacturerId, string articleNumber)
        {
            var deviceIdentityInformationDto = new DeviceIdentityInformationDto { DeviceId = deviceId, ManufacturerId = manufacturerId, ArticleNumber = articleNumber};
            // The result of DeviceHasNoUniqueIdentity is returned unchanged, and deviceId is sent
            // as given, including null.
            return _composedDeviceServiceAccess.DeviceHasNoUniqueIdentity(deviceIdentityInformationDto);
        }

        public async Task<Lanvolia.WcfClient.Common.Entities.Devices.Device> GetComposedDeviceWithPureDeviceDataAsync(int deviceId, System.Threading.CancellationToken cancellationToken)
        {
            // Runs GetComposedDeviceWithPureDeviceData on the thread pool and returns its
            // ComposedDevice typed as Device, null included.
            return await Task.Run(() => GetComposedDeviceWithPureDeviceData(deviceId));
        }
    }
}
