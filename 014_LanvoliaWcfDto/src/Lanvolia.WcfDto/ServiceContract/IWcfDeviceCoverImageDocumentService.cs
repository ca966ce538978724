namespace Lanvolia.WcfDto.ServiceContract
{
    using System.ServiceModel;

    using Lanvolia.WcfDto.Attributes;
    using Lanvolia.WcfDto.Dtos;

    /// <summary>
    /// The i wcf device cover image document service.
    /// </summary>
    [ServiceContract]
    [StandardFaults]
    public interface IWcfDeviceCoverImageDocumentService : IContract
    {
        #region PUBLIC METHODS

        /// <summary>
        /// add a device cover image document 
        /// </summary>
        /// <param name="deviceId">
        /// id of the device
        /// </param>
        /// <param name="dto">
        /// The dto file.
        /// </param>
        [OperationContract]
        void AddDeviceCoverImageDocumentToDevice(int deviceId, DeviceCoverImageDocumentDto dto);

        /// <summary>
        /// Get device image with image Document
        /// </summary>
        /// <param name="deviceId">
        /// id of the device
        /// </param>
        /// <returns>
        /// A DeviceCoverImageDocumentDto
        /// </returns>
        [OperationContract]
        DeviceCoverImageDocumentDto GetCoverImageDocumentWithDocumentDataOfDevice(int deviceId);

        /// <summary>
        /// removes the device cover image document 
        /// </summary>
        /// <param name="deviceId">
        /// The device Id.
        /// </param>
        [OperationContract]
        void DeleteCoverImageDocumentOfDevice(int deviceId);

        #endregion
    }
}
