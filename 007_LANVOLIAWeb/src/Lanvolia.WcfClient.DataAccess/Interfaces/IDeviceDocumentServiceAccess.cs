/*
 * Declares device document operations: adding, saving, moving and deleting documents, linking them
 * to devices, and looking them up by id, manufacturer or catalog article. Files cross this
 * boundary as byte arrays: the import template is downloaded as bytes and sent back as bytes
 * together with importer settings, and a result DTO answers.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IDeviceDocumentServiceAccess : IServiceAccess
    {
        DeviceDocumentDto AddDocument(DeviceDocumentDto document);
        void DeleteDocumentLinks(IList<DeviceDocumentLinkDto> dtos);
        DeviceDocumentDto GetDocumentById(int documentId);
        IEnumerable<DeviceDocumentDto> LoadDocumentsByManufacturerId(int manufacturerId);
        IEnumerable<DeviceDocumentLinkDto> AddDocumentLinks(List<DeviceDocumentLinkDto> dtoList);
        DeviceDocumentDto SaveDocument(DeviceDocumentDto deviceDocument, bool overrideDocumentData);
        /// <summary>
        /// Takes device ids, not document ids, in contrast to GetDocumentsByDocumentIds.
        /// </summary>
        IList<DeviceDocumentDto> GetDocumentsWithoutData(IList<int> deviceIds);
        void DeleteDocuments(List<DeviceDocumentDto> dtos);
        IList<DeviceDocumentLinkDto> GetDocumentLinksForManufacturer(int manufacturerId);
        void MoveDocumentsToManufacturer(IList<DeviceDocumentDto> documentDtos, int manufacturerId);
        IList<DeviceDocumentDto> GetDocumentsForCatalogArticle(int catalogArticleId);
        IList<DeviceDocumentDto> GetDocumentsByDocumentIds(IEnumerable<int> documentIds);
        byte[] DownloadDeviceDocumentsImportTemplate();
        DeviceDocumentsImporterResultDto UploadDocumentImportTemplate(DeviceDocumentsImporterSettingsDto deviceDocumentsImporterSettings, byte[] fileContent);
    }
}
