/*
 * Declares device document operations: adding, saving, fetching by one or many ids, per
 * manufacturer or catalog article, deleting documents and links, moving documents to a
 * manufacturer, and downloading and uploading an import template as byte arrays.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Documents;

namespace Lanvolia.WcfClient.Business.Interfaces
{
    public interface IDeviceDocumentService
    {
        void AddDocument(DeviceDocument document);
        void DeleteDocumentLinks(List<DeviceDocumentLink> links);
        DeviceDocument GetDocumentById(int documentId);
        /// <summary>
        /// The manufacturer id is nullable, so null is an allowed argument.
        /// </summary>
        List<DeviceDocument> LoadDocumentsByManufacturerId(int? id);
        /// <summary>
        /// Returns the links as an IEnumerable, unlike AddDocument, which returns nothing.
        /// </summary>
        IEnumerable<DeviceDocumentLink> AddDocumentLinks(IEnumerable<DeviceDocumentLink> links);
        void SaveDocument(DeviceDocument document, bool overrideDocumentData);
        void DeleteDocuments(IEnumerable<int> documentIds);
        List<DeviceDocumentLink> GetDocumentLinksForManufacturer(int manufacturerId);
        void MoveDocumentsToManufacturer(IEnumerable<DeviceDocument> documents, int manufacturerId);
        IList<DeviceDocument> GetDocumentsForCatalogArticle(int catalogArticleId);
        IList<DeviceDocument> GetDocumentsByDocumentIds(IEnumerable<int> documentIds);
        byte[] DownloadDeviceDocumentsImportTemplate();
        DeviceDocumentsImporterResult UploadDocumentImportTemplate(DeviceDocumentsImporterSettings deviceDocumentsImporterSettings, byte[] fileContent);
    }
}
