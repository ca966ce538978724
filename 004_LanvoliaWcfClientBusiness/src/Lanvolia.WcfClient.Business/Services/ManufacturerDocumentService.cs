/*
 * Loads, adds, saves and deletes the documents that belong to a manufacturer through the injected
 * service access, mapping ManufacturerDocument entities to DTOs with AutoMapper. Add and save copy
 * the DTO returned by the access call back into the caller's entity, so the same object stays in
 * use.
 */
namespace Lanvolia.WcfClient.Business.Services
{
    using System.Collections.Generic;

    using Autofac;

    using Lanvolia.WcfClient.Business.Interfaces;
    using Lanvolia.WcfClient.Common.Entities.Documents;
    using Lanvolia.WcfClient.Common.Extensions;
    using Lanvolia.WcfClient.DataAccess.Interfaces;
    using Lanvolia.WcfDto.Dtos;

    using AutoMapper;

    public class ManufacturerDocumentService : ServiceBase, IManufacturerDocumentService
    {
        private readonly IManufacturerDocumentServiceAccess _manufacturerDocumentServiceAccess;

        public ManufacturerDocumentService(IManufacturerDocumentServiceAccess manufacturerDocumentServiceAccess)
        {
            _manufacturerDocumentServiceAccess = manufacturerDocumentServiceAccess;
        }

        public IList<ManufacturerDocument> LoadManufacturerDocumentsByManufacturerId(int manufacturerId)
        {
            return _manufacturerDocumentServiceAccess.LoadManufacturerDocumentsByManufacturerId(manufacturerId).Map<ManufacturerDocumentDto, ManufacturerDocument>();
        }

        public void AddManufacturerDocument(int manufacturerId, ManufacturerDocument document)
        {
            var dto = Mapper.Map<ManufacturerDocument, ManufacturerDocumentDto>(document);

            // The manufacturer id travels beside the DTO rather than inside it.
            dto = _manufacturerDocumentServiceAccess.AddManufacturerDocument(manufacturerId, dto);

            Mapper.Map(dto, document);
        }

        public void DeleteManufacturerDocument(int documentId)
        {
            // Delete needs only the id, so no mapping takes place.
            _manufacturerDocumentServiceAccess.DeleteManufacturerDocument(documentId);
        }

        public void SaveManufacturerDocument(ManufacturerDocument document, bool overrideDocumentData)
        {
            var dto = Mapper.Map<ManufacturerDocument, ManufacturerDocumentDto>(document);

            // overrideDocumentData is forwarded unchanged. The saved DTO then overwrites the
            // document's mapped properties in place.
            Mapper.Map(_manufacturerDocumentServiceAccess.SaveManufacturerDocument(dto, overrideDocumentData), document);
        }
    }
}
