/*
 * Forwards device document calls to the device document contract. Documents, links, manufacturer
 * moves and the Excel-style import template all go through it. Most methods pass straight through,
 * some under a different contract name. Only GetDocumentsByDocumentIds reshapes its input before
 * the call.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class DeviceDocumentServiceAccess : IDeviceDocumentServiceAccess
    {
        private readonly IWcfDeviceDocumentService _deviceDocumentService;

        public DeviceDocumentServiceAccess(IWcfDeviceDocumentService deviceDocumentService)
        {
            _deviceDocumentService = deviceDocumentService;
        }

        public DeviceDocumentDto AddDocument(DeviceDocumentDto document)
        {
            return _deviceDocumentService.AddDocument(document);
        }

        public void DeleteDocumentLinks(IList<DeviceDocumentLinkDto> dtos)
        {
            _deviceDocumentService.DeleteDocumentLinks(dtos);
        }

        public DeviceDocumentDto GetDocumentById(int documentId)
        {
            return _deviceDocumentService.GetDocumentById(documentId);
        }

        public IEnumerable<DeviceDocumentDto> LoadDocumentsByManufacturerId(int manufacturerId)
        {
            return _deviceDocumentService.GetDocumentsForManufacturer(manufacturerId);
        }

        public IEnumerable<DeviceDocumentLinkDto> AddDocumentLinks(List<DeviceDocumentLinkDto> dtoList)
        {
            // Adding links maps to SaveMultipleDocumentLinks, and the saved links come back from
            // the server.
            return _deviceDocumentService.SaveMultipleDocumentLinks(dtoList);
        }

        public DeviceDocumentDto SaveDocument(DeviceDocumentDto deviceDocument, bool overrideDocumentData)
        {
            // Saving maps to UpdateDocument. overrideDocumentData is forwarded, and its effect is
            // decided by the server.
            return _deviceDocumentService.UpdateDocument(deviceDocument, overrideDocumentData);
        }

        public IList<DeviceDocumentDto> GetDocumentsWithoutData(IList<int> deviceIds)
        {
            // Fetches the documents of the given devices. Going by the contract name, the server
            // leaves out the document data.
            return _deviceDocumentService.GetDeviceDocumentsWithoutData(deviceIds);
        }

        public void DeleteDocuments(List<DeviceDocumentDto> dtos)
        {
            _deviceDocumentService.DeleteDocuments(dtos);
        }

        public IList<DeviceDocumentLinkDto> GetDocumentLinksForManufacturer(int manufacturerId)
        {
            return _deviceDocumentService.GetDocumentLinksForManufacturer(manufacturerId);
        }

        public void MoveDocumentsToManufacturer(IList<DeviceDocumentDto> documentDtos, int manufacturerId)
        {
            // The documents and the target manufacturer id are sent together in one call.
            _deviceDocumentService.MoveDeviceDocumentsToManufacturer(documentDtos, manufacturerId);
        }

        public IList<DeviceDocumentDto> GetDocumentsForCatalogArticle(int catalogArticleId)
        {
            return _deviceDocumentService.GetDocumentsForCatalogArticle(catalogArticleId);
        }

        public IList<DeviceDocumentDto> GetDocumentsByDocumentIds(IEnumerable<int> documentIds)
        {
            // ToList runs the given sequence once, here and before the call. A null sequence
            // throws ArgumentNullException without reaching the server.
            return _deviceDocumentService.GetDocumentsByDocumentIds(documentIds.ToList());
        }

        public byte[] DownloadDeviceDocumentsImportTemplate()
        {
            // Returns the template file as raw bytes, exactly as the server sends it.
            return _deviceDocumentService.DownloadDeviceDocumentsImportTemplate();
        }

        public DeviceDocumentsImporterResultDto UploadDocumentImportTemplate(DeviceDocumentsImporterSettingsDto deviceDocumentsImporterSettings, byte[] fileContent)
        {
            // The contract takes the file bytes first and the settings second, the reverse of this
            // method's order.
            return _deviceDocumentService.ImportDeviceDocuments(fileContent, deviceDocumentsImporterSettings);
        }
    }
}
