using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Business.Interfaces
{
    public interface IComposedDeviceService
    {
        /// <summary>
        /// Both flags are chosen per call. The second one allows saving even when the article
        /// number and manufacturer pair is not unique.
        /// </summary>
        ComposedDevice SaveComposedDevice(ComposedDevice device, bool doNotCreateQsTask, bool forceSavingEvenIfArticleNumberAndManufacturerIsNotUnique);

        /// <summary>
        /// Batch form of SaveComposedDevice, with the same two flags applied to every device.
        /// </summary>
        List<ComposedDevice> SaveComposedDevices(List<ComposedDevice> devices, bool doNotCreateQsTask,
            bool forceSavingEvenIfArticleNumberAndManufacturerIsNotUnique);

        ComposedDevice GetComposedDeviceForDetailControl(int deviceId);
        Task<ComposedDevice> GetComposedDeviceForDetailControlAsync(int deviceId, CancellationToken cancellationToken);
        ComposedDevice GetComposedDeviceWithPureDeviceData(int deviceId);
        /// <summary>
        /// deviceId is nullable, so the check can run for a device that has no id yet.
        /// </summary>
        bool CheckIfManufacturerAndArticleNumberCompositionAlreadyExists(int? deviceId, int manufacturerId, string articleNumber);
        Task<Device> GetComposedDeviceWithPureDeviceDataAsync(int deviceId, CancellationToken cancellationToken);
        /// <summary>
        /// Takes a List of ids and returns an IList.
        /// </summary>
        IList<ComposedDevice> GetComposedDevicesForMassEdit(List<int> deviceIds);

        /// <summary>
        /// Retrieves a composed device which is not saved, This is useful for retrieving substitutions and composed articles which are not saved, yet.
        /// </summary>
        /// <param name="deviceId">ID of device</param>
        /// <param name="action">Action to invoke if preview exists for given device id</param>
        void GetComposedDevicePreviewForDetailControlAndAssignIfExists(int deviceId, Action<ComposedDevice> action);
    }
}
