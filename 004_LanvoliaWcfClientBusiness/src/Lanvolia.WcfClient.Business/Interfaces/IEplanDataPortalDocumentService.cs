namespace Lanvolia.WcfClient.Business.Interfaces
{
    using Lanvolia.WcfClient.Common.Entities.Documents;

    /// <summary>
    /// IEplanDataPortalDocumentService
    /// </summary>
    public interface IEplanDataPortalDocumentService
    {
        /// <summary>
        /// The add eplan data portal document to device.
        /// </summary>
        /// <param name="deviceId">
        /// The device id.
        /// </param>
        /// <param name="document">
        /// The document.
        /// </param>
        void AddEplanDataPortalDocumentToDevice(int deviceId, EplanDataPortalDocument document);

        /// <summary>
        /// The get eplan data portal document of device.
        /// </summary>
        /// <param name="deviceId">
        /// The device id.
        /// </param>
        /// <returns>
        /// The <see cref="EplanDataPortalDocument"/>.
        /// </returns>
        EplanDataPortalDocument GetEplanDataPortalDocumentOfDevice(int deviceId);

        /// <summary>
        /// The delete eplan data portal document of device.
        /// </summary>
        /// <param name="deviceId">
        /// The device id.
        /// </param>
        void DeleteEplanDataPortalDocumentOfDevice(int deviceId);
    }
}
