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

        public byte[] DownloadDeviceDocumentsImportTemplate() => Workbooks.Write("DeviceDocuments", ImportColumns, new List<IList<object>>());

        public DeviceDocumentsImporterResultDto ImportDeviceDocuments(byte[] fileData, DeviceDocumentsImporterSettingsDto deviceDocumentsImporterSettings)
        {
            // Each row is a URL document of the manufacturer (a workbook holds no files), linked to the manufacturer's devices it names by id; nothing is imported unless every row can be.
            int manufacturerId = deviceDocumentsImporterSettings.ManufacturerId;
            List<Dictionary<string, string>> rows = Workbooks.Read(fileData);
            Func<Dictionary<string, string>, List<int>> devices = r => r["LinkedDevicesIds"].Split(';').Where(i => i.Trim() != string.Empty).Select(int.Parse).ToList();
            if (rows.Any(r => ImportColumns.Any(c => !r.ContainsKey(c)) || devices(r).Any(i => Store.Get<DeviceDto>(i)?.ManufacturerId != manufacturerId)))
            {
                return new DeviceDocumentsImporterResultDto();
            }

            foreach (Dictionary<string, string> row in rows)
            {
                DeviceDocumentDto document = AddDocument(new DeviceDocumentDto { ManufacturerId = manufacturerId, DocumentName = row["DocumentName"], Description = row["Description"], MatchCode = row["MatchCode"], DocumentType = "URL", IsUrl = true });
                SaveMultipleDocumentLinks(devices(row).Select(i => new DeviceDocumentLinkDto { DeviceId = i, DeviceDocumentId = document.Id.Value }).ToList());
            }

            return new DeviceDocumentsImporterResultDto { IsSuccessful = true, NumberOfImportedDeviceDocuments = rows.Count };
        }

        /// <summary>The columns of the device document import: the document's name (its URL), description and match code, and the ids of the devices it is linked to.</summary>
        private static readonly string[] ImportColumns = { "DocumentName", "Description", "MatchCode", "LinkedDevicesIds" };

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
