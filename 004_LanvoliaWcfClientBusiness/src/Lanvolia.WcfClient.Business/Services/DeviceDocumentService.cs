/*
 * Handles device documents and the links attached to them. Entities are mapped to DTOs with
 * AutoMapper, passed to the injected document service access, and the results are mapped back. Add
 * and save write the returned DTO into the caller's own entity instead of returning a new one, so
 * the caller keeps its reference and sees the updated values. Delete by id builds minimal DTOs.
 * The import template methods pass raw file bytes through without conversion.
 */
namespace Lanvolia.WcfClient.Business.Services
{
    using System;
    using System.Collections.Generic;
    using Autofac;
    using Interfaces;
    using Common.Entities.Documents;
    using Common.Extensions;
    using DataAccess.Interfaces;
    using Lanvolia.WcfDto.Dtos;
    using AutoMapper;
    using System.Linq;

    public class DeviceDocumentService : ServiceBase, IDeviceDocumentService
    {
        private readonly IDeviceDocumentServiceAccess _deviceDocumentServiceAccess;

        public DeviceDocumentService(IDeviceDocumentServiceAccess deviceDocumentServiceAcces)
        {
            _deviceDocumentServiceAccess = deviceDocumentServiceAcces;
        }

        public void AddDocument(DeviceDocument document)
        {
            var dto = Mapper.Map<DeviceDocument, DeviceDocumentDto>(document);

            dto = _deviceDocumentServiceAccess.AddDocument(dto);

            // The two-argument AutoMapper overload copies onto the existing object. Values set by
            // the access call, such as a new id if one is assigned, therefore appear in the
            // caller's document.
            Mapper.Map(dto, document);
        }

        public void DeleteDocuments(IEnumerable<int> documentIds)
        {
            // Each DTO has only Id set, so the access call must identify documents by id alone.
            // For ids 3 and 7 it receives two DTOs with every other field at its default. An empty
            // id sequence gives an empty list.
            _deviceDocumentServiceAccess.DeleteDocuments(documentIds.Select(i => new DeviceDocumentDto { Id = i }).ToList());
        }

        public void DeleteDocumentLinks(List<DeviceDocumentLink> links)
        {
            _deviceDocumentServiceAccess.DeleteDocumentLinks(Mapper.Map<List<DeviceDocumentLink>, List<DeviceDocumentLinkDto>>(links));
        }

        public DeviceDocument GetDocumentById(int documentId)
        {
            return Mapper.Map<DeviceDocumentDto, DeviceDocument>(_deviceDocumentServiceAccess.GetDocumentById(documentId));
        }

        public List<DeviceDocument> LoadDocumentsByManufacturerId(int? id)
        {
            // A null id fails fast with ArgumentException before any access call is made. A
            // present id is unwrapped and passed on as a plain int.
            if(!id.HasValue) throw new ArgumentException("No manufacturer selected!");

            return _deviceDocumentServiceAccess.LoadDocumentsByManufacturerId(id.Value).Map<DeviceDocumentDto, DeviceDocument>();
        }

        public IEnumerable<DeviceDocumentLink> AddDocumentLinks(IEnumerable<DeviceDocumentLink> links)
        {
            var dtos = links.Map<DeviceDocumentLink, DeviceDocumentLinkDto>();
            // The links go out as DTOs, and the DTOs the access call returns are mapped back as
            // new link entities. The input links are not updated.
            return _deviceDocumentServiceAccess.AddDocumentLinks(dtos).Map<DeviceDocumentLinkDto, DeviceDocumentLink>();
        }

        public void SaveDocument(DeviceDocument document, bool overrideDocumentData)
        {
            var dto = Mapper.Map<DeviceDocument, DeviceDocumentDto>(document);

            // overrideDocumentData is forwarded as is. The DTO returned by the save is copied back
            // onto the same document object.
            Mapper.Map(_deviceDocumentServiceAccess.SaveDocument(dto, overrideDocumentData), document);
        }

        public List<DeviceDocumentLink> GetDocumentLinksForManufacturer(int manufacturerId)
        {
            return Mapper.Map<IList<DeviceDocumentLinkDto>, List<DeviceDocumentLink>>(_deviceDocumentServiceAccess.GetDocumentLinksForManufacturer(manufacturerId));
        }

        public void MoveDocumentsToManufacturer(IEnumerable<DeviceDocument> documents, int manufacturerId)
        {
            _deviceDocumentServiceAccess.MoveDocumentsToManufacturer(documents.Map<DeviceDocument, DeviceDocumentDto>(), manufacturerId);
        }

        public IList<DeviceDocument> GetDocumentsForCatalogArticle(int catalogArticleId)
        {
            // The access result is turned into a List with ToList so that it matches the
            // List-to-List mapping type arguments.
            return Mapper.Map<List<DeviceDocumentDto>, List<DeviceDocument>>(_deviceDocumentServiceAccess.GetDocumentsForCatalogArticle(catalogArticleId).ToList());
        }

        public IList<DeviceDocument> GetDocumentsByDocumentIds(IEnumerable<int> documentIds)
        {
            return Mapper.Map<List<DeviceDocumentDto>, List<DeviceDocument>>(_deviceDocumentServiceAccess.GetDocumentsByDocumentIds(documentIds).ToList());
        }

        public byte[] DownloadDeviceDocumentsImportTemplate()
        {
            return _deviceDocumentServiceAccess.DownloadDeviceDocumentsImportTemplate();
        }

        public DeviceDocumentsImporterResult UploadDocumentImportTemplate(DeviceDocumentsImporterSettings deviceDocumentsImporterSettings, byte[] fileContent)
        {
            // Settings are mapped to their DTO and the file bytes are sent as given. The importer
            // result DTO is then mapped back into a client result.
            return Mapper.Map<DeviceDocumentsImporterResultDto, DeviceDocumentsImporterResult>(_deviceDocumentServiceAccess.UploadDocumentImportTemplate(
                Mapper.Map<DeviceDocumentsImporterSettings, DeviceDocumentsImporterSettingsDto>(deviceDocumentsImporterSettings),
                fileContent));
        }
    }
}
