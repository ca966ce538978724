namespace Lanvolia.WcfDto.ServiceContract
{
    using System.Collections.Generic;
    using System.ServiceModel;

    using Lanvolia.WcfDto.Attributes;
    using Lanvolia.WcfDto.Dtos;
    using Lanvolia.WcfDto.Dtos.Request;
    using Lanvolia.WcfDto.Enums;
    using Lanvolia.WcfDto.Faults;

    /// <summary>
    /// The wcf composed device service.
    /// </summary>
    [ServiceContract]
    [StandardFaults]
    public interface IWcfComposedDeviceService : IContract
    {
        #region PUBLIC METHODS

        /// <summary>
        /// Gets a list of complete device compounds composed of device data,
        ///  media file data (text, file links, image links),
        /// manufacturers, publishers, catalog selection authorizations.
        /// </summary>
        /// <param name="deviceIds">
        /// A list of device ids to load.
        /// </param>
        /// <param name="selector">
        /// Additional selector to not transmit data not needed at client side
        /// </param>
        /// <returns>
        /// A list of complete device compouds
        /// </returns>
        [OperationContract]
        IList<ComposedDeviceDto> GetComposedDevicesForDeviceIds(IList<int> deviceIds, AdditionalDeviceInformationSelectorEnum selector);

        /// <summary>
        /// Gets the composed devices for a mass edit.
        /// </summary>
        /// <param name="deviceIds">
        /// A list of device ids, which belongs to the composed devices
        /// </param>
        /// <returns>
        /// A list of composed device dtos
        /// </returns>
        [OperationContract]
        IList<ComposedDeviceDto> GetComposedDevicesForMassEdit(IList<int> deviceIds);
        
        /// <summary>
        /// Checks the device has no unique identity.
        /// </summary>
        /// <param name="deviceIdentityInformation">
        /// The device identity information.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        [OperationContract]
        bool DeviceHasNoUniqueIdentity(DeviceIdentityInformationDto deviceIdentityInformation);

        /// <summary>
        /// Saves the composed device.
        /// </summary>
        /// <param name="composedDeviceDto">
        /// the composed device dto if it is a new Device this dto will be
        /// maybe manipulated (property Id and references to other Dto-Classes)
        /// </param>
        /// <returns>
        /// The <see cref="ComposedDeviceDto"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(DeviceHasNoUniqueManufacturerAndArticleNumberFault))]
        [FaultContract(typeof(DeviceDocumentLinksAreNotUniqueFault))]
        [FaultContract(typeof(DeviceIsAlreadyUsedInADeviceGroupFault))]
        ComposedDeviceDto SaveComposedDevice(SaveComposedDeviceRequestDto composedDeviceDto);

        /// <summary>
        /// A save operation to massly edit device data.
        /// </summary>
        /// <param name="saveComposedDeviceRequestDtos">
        /// The save composed device request dtos.
        /// </param>
        /// <returns>
        /// The <see cref="IList"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(DeviceIsAlreadyUsedInADeviceGroupFault))]
        [FaultContract(typeof(DeviceDocumentLinksAreNotUniqueFault))]
        [FaultContract(typeof(DeviceHasNoUniqueManufacturerAndArticleNumberFault))]
        IList<ComposedDeviceDto> SaveComposedDeviceMassData(IList<SaveComposedDeviceRequestDto> saveComposedDeviceRequestDtos);

        #endregion
    }
}
