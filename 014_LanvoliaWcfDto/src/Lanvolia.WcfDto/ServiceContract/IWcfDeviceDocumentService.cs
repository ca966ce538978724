namespace Lanvolia.WcfDto.ServiceContract
{
    using System.Collections.Generic;
    using System.ServiceModel;

    using Lanvolia.WcfDto.Attributes;
    using Lanvolia.WcfDto.Dtos;
    using Lanvolia.WcfDto.Faults;

    /// <summary>
    /// The i wcf device document service.
    /// </summary>
    [ServiceContract]
    [StandardFaults]
    public interface IWcfDeviceDocumentService : IContract
    {
        #region PUBLIC METHODS

        /// <summary>
        ///     add a Device Document
        /// </summary>
        /// <param name="dto">
        ///     The dto.
        /// </param>
        /// <returns>
        ///     The <see cref="DeviceDocumentDto" />.
        /// </returns>
        [OperationContract]
        DeviceDocumentDto AddDocument(DeviceDocumentDto dto);

        /// <summary>
        /// Moves the device documents to a manufacturer.
        /// Because the device documents could belong to other manufacturers a transfer could be needed before moving.
        /// </summary>
        /// <param name="dtos">
        /// The dtos.
        /// </param>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        [OperationContract]
        void MoveDeviceDocumentsToManufacturer(IList<DeviceDocumentDto> dtos, int manufacturerId);

        /// <summary>
        /// deletes a Document
        /// </summary>
        /// <param name="dto">
        /// the dto to delete
        /// </param>
        [OperationContract]
        [FaultContract(typeof(DeviceDocumentIsStillInUseFault))]
        void DeleteDocument(DeviceDocumentDto dto);

        /// <summary>
        /// Deletes multiple Documents.
        /// </summary>
        /// <param name="dto">
        /// The data transfer objects to delete
        /// </param>
        [OperationContract]
        [FaultContract(typeof(DeviceDocumentIsStillInUseFault))]
        void DeleteDocuments(IList<DeviceDocumentDto> dto);

        /// <summary>
        /// A method to remove existing device document links
        /// </summary>
        /// <param name="dtos">
        /// the dtos to delete
        /// </param>
        [OperationContract]
        void DeleteDocumentLinks(IList<DeviceDocumentLinkDto> dtos);

        /// <summary>
        /// gets a document by id
        /// </summary>
        /// <param name="documentId">
        /// Id of the document
        /// </param>
        /// <returns>
        /// The <see cref="DeviceDocumentDto"/>.
        /// </returns>
        [OperationContract]
        DeviceDocumentDto GetDocumentById(int documentId);

        /// <summary>
        /// gets a list of device documents for a manufacturer
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <returns>
        /// The device documents
        /// </returns>
        [OperationContract]
        IList<DeviceDocumentDto> GetDocumentsForManufacturer(int manufacturerId);

        /// <summary>
        /// saves multiple document links 
        /// </summary>
        /// <param name="dtos">
        /// The document links.
        /// </param>
        /// <returns>
        /// The <see cref="DeviceDocumentLinkDto"/>.
        /// </returns>
        [OperationContract]
        IList<DeviceDocumentLinkDto> SaveMultipleDocumentLinks(IList<DeviceDocumentLinkDto> dtos);

        /// <summary>
        ///     updates a document
        /// </summary>
        /// <param name="dto">
        ///     The dto.
        /// </param>
        /// <param name="overrideDocumentData">
        /// The override Document Data.
        /// </param>
        /// <returns>
        ///     The <see cref="DeviceDocumentDto" />.
        /// </returns>
        [OperationContract]
        DeviceDocumentDto UpdateDocument(DeviceDocumentDto dto, bool overrideDocumentData);

        /// <summary>
        /// Get device documents without data from database
        /// </summary>
        /// <param name="deviceIds">
        /// The device ids.
        /// </param>
        /// <returns>
        /// All device documents associated with the given device ids.
        /// </returns>
        [OperationContract]
        IList<DeviceDocumentDto> GetDeviceDocumentsWithoutData(IList<int> deviceIds);

        /// <summary>
        /// gets a list of device document links (without documents) for a manufacturer
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <returns>
        /// The device document links
        /// </returns>
        [OperationContract]
        IList<DeviceDocumentLinkDto> GetDocumentLinksForManufacturer(int manufacturerId);

        /// <summary>
        /// gets a list of linked documents and device documents for a catalog article
        /// </summary>
        /// <param name="catalogArticleId">
        /// The catalogArticleId.
        /// </param>
        /// <returns>
        /// The <see cref="IList"/>.
        /// </returns>
        [OperationContract]
        IList<DeviceDocumentDto> GetDocumentsForCatalogArticle(int catalogArticleId);

        /// <summary>
        /// Gets the documents with document ids.
        /// </summary>
        /// <param name="documentIds">
        /// The document ids.
        /// </param>
        /// <returns>
        /// The <see cref="IList"/>.
        /// </returns>
        [OperationContract]
        IList<DeviceDocumentDto> GetDocumentsByDocumentIds(IList<int> documentIds);

        /// <summary>
        /// Download the DeviceDocuments import template as excel.
        /// </summary>
        /// <returns>
        /// The excel file data <see cref="byte"/>.
        /// </returns>
        [OperationContract]
        byte[] DownloadDeviceDocumentsImportTemplate();

        /// <summary>
        /// Creates a DeviceDocuments import result by processing fileData and deviceDocumentsImporterSettings.
        /// </summary>
        /// <param name="fileData">
        /// The imported excel sheet.
        /// </param>
        /// <param name="deviceDocumentsImporterSettings">
        /// The import settings, how the import file should be analyzed.
        /// </param>
        /// <returns>
        /// Details needed for client after import was finished, but it was not even saved, yet.
        /// </returns>
        [OperationContract]
        DeviceDocumentsImporterResultDto ImportDeviceDocuments(byte[] fileData, DeviceDocumentsImporterSettingsDto deviceDocumentsImporterSettings);
        #endregion
    }
}
