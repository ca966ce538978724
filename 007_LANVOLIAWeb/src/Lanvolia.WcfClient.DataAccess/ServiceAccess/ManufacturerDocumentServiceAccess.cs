/*
 * Forwards manufacturer document listing, adding, updating and deleting to the injected WCF
 * manufacturer document service. Deletion is keyed by id alone, while add and save pass full DTOs.
 * The document list is returned as the service's enumerable, without being copied here.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class ManufacturerDocumentServiceAccess : IManufacturerDocumentServiceAccess
    {
        private readonly IWcfManufacturerDocumentService _manufacturerDocumentService;

        public ManufacturerDocumentServiceAccess(IWcfManufacturerDocumentService manufacturerDocumentService)
        {
            _manufacturerDocumentService = manufacturerDocumentService;
        }

        public IEnumerable<ManufacturerDocumentDto> LoadManufacturerDocumentsByManufacturerId(int manufacturerId)
        {
            return _manufacturerDocumentService.GetDocumentsForManufacturer(manufacturerId);
        }

        public ManufacturerDocumentDto AddManufacturerDocument(int manufacturerId, ManufacturerDocumentDto document)
        {
            return _manufacturerDocumentService.AddManufacturerDocumentToManufacturer(manufacturerId, document);
        }

        public void DeleteManufacturerDocument(int documentId)
        {
            // The service deletes by DTO, so a fresh DTO carrying only the Id is built; every
            // other field keeps its default value.
            _manufacturerDocumentService.DeleteManufacturerDocument(new ManufacturerDocumentDto { Id = documentId });
        }

        public ManufacturerDocumentDto SaveManufacturerDocument(ManufacturerDocumentDto document, bool overrideDocumentData)
        {
            // The override flag is passed straight to the update call; the service decides what it
            // changes.
            return _manufacturerDocumentService.UpdateManufacturerDocument(document, overrideDocumentData);
        }
    }
}
