// Stand-in of the Lanvolia server: IWcfDeviceDocumentService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfDeviceDocumentService : IWcfDeviceDocumentService
    {
        public DeviceDocumentDto AddDocument(DeviceDocumentDto dto) => WithLinks(Store.Save(dto));

        public void MoveDeviceDocumentsToManufacturer(IList<DeviceDocumentDto> dtos, int manufacturerId) => dtos.Select(d => Store.Get<DeviceDocumentDto>(d.Id)).ToList().ForEach(d => d.ManufacturerId = manufacturerId);

        public void DeleteDocument(DeviceDocumentDto dto)
        {
            if (Store.Where<DeviceDocumentLinkDto>(("DeviceDocumentId", dto.Id)).Any())
            {
                throw new FaultException<DeviceDocumentIsStillInUseFault>(new DeviceDocumentIsStillInUseFault { DeviceDocumentUsage = new DeviceDocumentUsageDto { UsedInAnyDeviceDocumentLink = true } }, "DeviceDocumentIsStillInUseException");
            }

            Store.Delete(dto);
        }

        public void DeleteDocuments(IList<DeviceDocumentDto> dto) => dto.ToList().ForEach(DeleteDocument);

        public void DeleteDocumentLinks(IList<DeviceDocumentLinkDto> dtos) => Store.DeleteAll(dtos);

        public DeviceDocumentDto GetDocumentById(int documentId) => WithLinks(Store.Get<DeviceDocumentDto>(documentId));

        public IList<DeviceDocumentDto> GetDocumentsForManufacturer(int manufacturerId) => Store.Where<DeviceDocumentDto>(("ManufacturerId", manufacturerId)).Select(WithLinks).ToList();

        public IList<DeviceDocumentLinkDto> SaveMultipleDocumentLinks(IList<DeviceDocumentLinkDto> dtos)
        {
            if (dtos.GroupBy(l => new { l.DeviceId, l.DeviceDocumentId }).Any(g => g.Count() > 1)
                || dtos.Any(l => Store.All<DeviceDocumentLinkDto>().Any(x => x.Id != l.Id && x.DeviceId == l.DeviceId && x.DeviceDocumentId == l.DeviceDocumentId)))
            {
                throw Session.Fault<DeviceDocumentLinksAreNotUniqueFault>();
            }

            return Store.SaveAll(dtos);
        }

        public DeviceDocumentDto UpdateDocument(DeviceDocumentDto dto, bool overrideDocumentData) => WithLinks(WcfDocumentUploadService.Update(dto, overrideDocumentData));

        public IList<DeviceDocumentDto> GetDeviceDocumentsWithoutData(IList<int> deviceIds) => Store.Where<DeviceDocumentLinkDto>(("DeviceId", deviceIds)).Select(l => l.DeviceDocumentId).Distinct().Select(GetDocumentById).Where(d => d != null).ToList();

        public IList<DeviceDocumentLinkDto> GetDocumentLinksForManufacturer(int manufacturerId)
        {
            var documentIds = Store.Where<DeviceDocumentDto>(("ManufacturerId", manufacturerId)).Select(d => d.Id).ToList();
            return Store.All<DeviceDocumentLinkDto>().Where(l => documentIds.Contains(l.DeviceDocumentId)).ToList();
        }

        public IList<DeviceDocumentDto> GetDocumentsForCatalogArticle(int catalogArticleId)
        {
            return Store.Where<CatalogArticleDocumentLinkDto>(("CatalogArticleId", catalogArticleId)).Select(l => GetDocumentById(l.DeviceDocumentId)).Where(d => d != null).ToList();
        }

        public IList<DeviceDocumentDto> GetDocumentsByDocumentIds(IList<int> documentIds) => documentIds.Select(GetDocumentById).Where(d => d != null).ToList();

        public byte[] DownloadDeviceDocumentsImportTemplate() => throw new NotSupportedException();

        public DeviceDocumentsImporterResultDto ImportDeviceDocuments(byte[] fileData, DeviceDocumentsImporterSettingsDto deviceDocumentsImporterSettings) => throw new NotSupportedException();

        private static DeviceDocumentDto WithLinks(DeviceDocumentDto document)
        {
            if (document != null)
            {
                document.LinkedDevicesIds = Store.Where<DeviceDocumentLinkDto>(("DeviceDocumentId", document.Id)).Select(l => l.DeviceId).ToList();
                document.NumberOfDeviceDocumentLinks = document.LinkedDevicesIds.Count;
            }

            return document;
        }
    }
}
