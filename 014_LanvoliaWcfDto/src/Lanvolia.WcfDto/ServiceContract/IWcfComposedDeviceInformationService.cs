namespace Lanvolia.WcfDto.ServiceContract
{
    using System.ServiceModel;

    using Lanvolia.WcfDto.Attributes;
    using Lanvolia.WcfDto.Dtos.Response;

    /// <summary>
    /// The wcf composed device information service.
    /// </summary>
    [ServiceContract]
    [StandardFaults]
    public interface IWcfComposedDeviceInformationService : IContract
    {
        #region PUBLIC METHODS

        /// <summary>
        ///     The get information for to add a composed device.
        /// </summary>
        /// <returns>
        ///     The <see cref="AddComposedDeviceInformationResponseDto" />.
        /// </returns>
        [OperationContract]
        AddComposedDeviceInformationResponseDto GetInformationToAddComposedDevice();
        
        /// <summary>
        /// Gets information to edit composed device.
        /// </summary>
        /// <param name="deviceId">
        /// The id of the Device to Edit
        /// </param>
        /// <returns>
        /// The <see cref="EditComposedDeviceInformationResponseDto"/>.
        /// </returns>
        [OperationContract]
        EditComposedDeviceInformationResponseDto GetInformationToEditComposedDevice(int deviceId);

        #endregion
    }
}
