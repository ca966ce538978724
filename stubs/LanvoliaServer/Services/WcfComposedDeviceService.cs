// Stand-in of the Lanvolia server: IWcfComposedDeviceService over the in-memory Store; calls belong to the Session's user.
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
    public class WcfComposedDeviceService : IWcfComposedDeviceService
    {
        public IList<ComposedDeviceDto> GetComposedDevicesForDeviceIds(IList<int> deviceIds, AdditionalDeviceInformationSelectorEnum selector) => deviceIds.Select(id => WcfDeviceService.Composed(WcfDeviceService.Device(id))).ToList();

        public IList<ComposedDeviceDto> GetComposedDevicesForMassEdit(IList<int> deviceIds) => GetComposedDevicesForDeviceIds(deviceIds, AdditionalDeviceInformationSelectorEnum.All);

        public bool DeviceHasNoUniqueIdentity(DeviceIdentityInformationDto deviceIdentityInformation)
        {
            return Store.All<DeviceDto>().Any(d => d.Id != deviceIdentityInformation.DeviceId && d.ManufacturerId == deviceIdentityInformation.ManufacturerId
                && string.Equals((d.ArticleNumber ?? string.Empty).Trim(), (deviceIdentityInformation.ArticleNumber ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public ComposedDeviceDto SaveComposedDevice(SaveComposedDeviceRequestDto composedDeviceDto)
        {
            ComposedDeviceDto composed = composedDeviceDto.ComposedDevice;
            DeviceDto device = composed.Device;
            if (!composedDeviceDto.ForceSavingEvenIfArticleNumberAndManufacturerIsNotUnique && !string.IsNullOrWhiteSpace(device.ArticleNumber)
                && DeviceHasNoUniqueIdentity(new DeviceIdentityInformationDto { DeviceId = device.Id, ManufacturerId = device.ManufacturerId, ArticleNumber = device.ArticleNumber }))
            {
                throw Session.Fault<DeviceHasNoUniqueManufacturerAndArticleNumberFault>();
            }

            if (composed.DocumentLinks != null && composed.DocumentLinks.GroupBy(l => l.DeviceDocumentId).Any(g => g.Count() > 1))
            {
                throw Session.Fault<DeviceDocumentLinksAreNotUniqueFault>();
            }

            bool isNew = device.Id == null;
            UserDto user = Session.Current.User;
            device.ManufacturerName = Store.Get<ManufacturerDto>(device.ManufacturerId)?.ManufacturerName ?? device.ManufacturerName;
            device.DeviceClassName = Store.Get<DeviceClassDto>(device.DeviceClassId)?.DeviceClassName ?? device.DeviceClassName;
            device.DeviceTypeName = Store.Get<DeviceTypeDto>(device.DeviceTypeId)?.DeviceTypeName ?? device.DeviceTypeName;
            device.DateCreated = isNew ? DateTime.Now : device.DateCreated;
            device.UserIdCreated = isNew ? user.Id.Value : device.UserIdCreated;
            device.UserNameCreated = isNew ? user.UserName : device.UserNameCreated;
            device.DateUpdated = DateTime.Now;
            device.UserIdUpdated = user.Id.Value;
            device.UserNameUpdated = user.UserName;
            device.DeviceVersionRevision = isNew ? 0 : device.DeviceVersionRevision + 1;
            int id = Store.Save(device).Id.Value;

            Replace(composed.DeviceProperties, p => p.DeviceId == id, p => p.DeviceId = id);
            Replace(composed.DocumentLinks, l => l.DeviceId == id, l => l.DeviceId = id);
            if (composed.NodeDeviceLinks != null)
            {
                Replace(composed.NodeDeviceLinks, l => l.DeviceId == id, l => l.DeviceId = id);
            }

            if (composed.DeviceCaeRuplan != null)
            {
                composed.DeviceCaeRuplan.Id = id;
                Store.Save(composed.DeviceCaeRuplan);
            }

            Store.Save(new DeviceHistoryEntryDto { Device = Store.Copy<DeviceDto>(device), DeviceCaeRuplan = Store.Copy<DeviceCaeRuplanDto>(composed.DeviceCaeRuplan), ChangeLogDateCreated = device.DateCreated, ChangeLogDateUpdated = device.DateUpdated, ChangeLogUserNameUpdated = user.UserName });
            if (isNew && !composedDeviceDto.DoNotCreateQsTask)
            {
                WcfTaskService.Create(new QsCheckTaskDto { TaskType = TaskTypeEnum.QSCheck, DeviceId = id }, "New device " + device.ArticleNumber, null);
            }

            return WcfDeviceService.Composed(device);
        }

        public IList<ComposedDeviceDto> SaveComposedDeviceMassData(IList<SaveComposedDeviceRequestDto> saveComposedDeviceRequestDtos) => saveComposedDeviceRequestDtos.Select(SaveComposedDevice).ToList();

        private static void Replace<T>(IEnumerable<T> items, Func<T, bool> ofDevice, Action<T> setDevice)
        {
            Store.All<T>().Where(ofDevice).ToList().ForEach(x => Store.Delete(x));
            foreach (T item in items ?? Enumerable.Empty<T>())
            {
                setDevice(item);
                Store.Save(item);
            }
        }
    }
}
