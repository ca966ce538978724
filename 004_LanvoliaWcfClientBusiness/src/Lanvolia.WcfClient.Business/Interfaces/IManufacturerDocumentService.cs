namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System.Collections.Generic;

    using Lanvolia.WcfClient.Common.Entities.Documents;

    /// <summary>
    /// The i manufacturer document service.
    /// </summary>
    public interface IManufacturerDocumentService
    {
        /// <summary>
        /// The load manufacturer documents by manufacturer id.
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <returns>
        /// The <see cref="IList"/>.
        /// </returns>
        IList<ManufacturerDocument> LoadManufacturerDocumentsByManufacturerId(int manufacturerId);

        /// <summary>
        /// The add manufacturer document.
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <param name="document">
        /// The document.
        /// </param>
        void AddManufacturerDocument(int manufacturerId, ManufacturerDocument document);

        /// <summary>
        /// The delete manufacturer document.
        /// </summary>
        /// <param name="documentId">
        /// The document id.
        /// </param>
        void DeleteManufacturerDocument(int documentId);

        /// <summary>
        /// The save manufacturer document.
        /// </summary>
        /// <param name="document">
        /// The document.
        /// </param>
        /// <param name="overrideDocumentData">
        /// The override document data.
        /// </param>
        void SaveManufacturerDocument(ManufacturerDocument document, bool overrideDocumentData);
    }
}
