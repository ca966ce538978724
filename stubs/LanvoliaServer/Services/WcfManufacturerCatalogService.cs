// Stand-in of the Lanvolia server: IWcfManufacturerCatalogService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfManufacturerCatalogService : IWcfManufacturerCatalogService
    {
        public CatalogArticleDto SaveCatalogArticle(CatalogArticleDto catalogArticleDto)
        {
            UserDto user = Session.Current.User;
            CatalogArticleDto article = catalogArticleDto;
            article.ManufacturerName = Store.Get<ManufacturerDto>(article.ManufacturerId)?.ManufacturerName ?? article.ManufacturerName;
            article.DeviceClassName = Store.Get<DeviceClassDto>(article.DeviceClassId)?.DeviceClassName;
            article.DateCreated = article.Id == null ? DateTime.Now : article.DateCreated;
            article.UserIdCreated = article.Id == null ? user.Id.Value : article.UserIdCreated;
            article.UserNameCreated = article.UserNameCreated ?? user.UserName;
            article.DateUpdated = DateTime.Now;
            article.UserIdUpdated = user.Id.Value;
            article.UserNameUpdated = user.UserName;
            return Store.Save(article);
        }

        public IList<CatalogArticleDto> GetCatalogArticlesByDeviceClassIds(IList<int> deviceClassIds) => Store.Where<CatalogArticleDto>(("deviceClassId", deviceClassIds));

        public IEnumerable<CatalogArticleDto> GetUnclassifiedCatalogArticlesByManufacturer(int manufacturerId) => Store.Where<CatalogArticleDto>(("ManufacturerId", manufacturerId)).Where(a => a.DeviceClassId == null).ToList();

        public CatalogArticleDto GetCatalogArticleById(int id) => Store.Get<CatalogArticleDto>(id);

        public void DeleteCatalogArticlePropertyDefinitions(IList<int> catalogArticlePropertyDefinitionIds) => catalogArticlePropertyDefinitionIds.ToList().ForEach(id => Store.Delete<CatalogArticlePropertyDefinitionDto>(id));

        public CatalogArticlePropertyDefinitionDto SaveCatalogArticlePropertyDefinition(CatalogArticlePropertyDefinitionDto catalogArticlePropertyDefinition)
        {
            var definition = catalogArticlePropertyDefinition;
            var others = Store.Where<CatalogArticlePropertyDefinitionDto>(("ManufacturerId", definition.ManufacturerId)).Where(d => d.Id != definition.Id).ToList();
            if (others.Any(d => string.Equals(d.KeyName, definition.KeyName, StringComparison.OrdinalIgnoreCase)))
            {
                throw Session.Fault<CatalogArticlePropertyDefinitionKeyNameAlreadyExistsFault>();
            }

            if (others.Any(d => string.Equals(d.PropertyName, definition.PropertyName, StringComparison.OrdinalIgnoreCase)))
            {
                throw Session.Fault<CatalogArticlePropertyDefinitionPropertyNameAlreadyExistsFault>();
            }

            definition.DeviceClassIds = definition.DeviceClassIds ?? new List<int>();
            definition.DateCreated = definition.Id == null ? DateTime.Now : definition.DateCreated;
            definition.UserNameCreated = definition.UserNameCreated ?? Session.Current.User.UserName;
            definition.DateUpdated = DateTime.Now;
            definition.UserNameUpdated = Session.Current.User.UserName;
            return Store.Save(definition);
        }

        public IList<CatalogArticlePropertyDefinitionDto> GetCatalogArticlePropertyDefinitionsByManufacturerId(int manufacturerId) => Store.Where<CatalogArticlePropertyDefinitionDto>(("manufacturerId", manufacturerId));

        public CatalogArticleDocumentLinkDto SaveCatalogArticleDocumentLink(CatalogArticleDocumentLinkDto dto) => Store.Save(dto);

        public void DeleteCatalogArticleDocumentLink(CatalogArticleDocumentLinkDto dto) => Store.Delete(dto);

        public ComposedDeviceDto GetNewComposedDeviceByCatalogArticle(int catalogArticleId) => GetUpdatedComposedDeviceByCatalogArticle(new ComposedDeviceDto { Device = new DeviceDto { DeviceStatus = DeviceStatusEnum.Temporary } }, catalogArticleId);

        public ComposedDeviceDto GetUpdatedComposedDeviceByCatalogArticle(ComposedDeviceDto composedDevice, int catalogArticleId)
        {
            // The device takes over the article's data (the fields both have, by name); its own id and status stay.
            CatalogArticleDto article = GetCatalogArticleById(catalogArticleId) ?? throw new ArgumentException("Unknown catalog article " + catalogArticleId);
            DeviceDto device = composedDevice.Device ?? new DeviceDto();
            var keep = new[] { "Id", "DeviceStatus", "DateCreated", "DateUpdated", "UserIdCreated", "UserIdUpdated", "UserNameCreated", "UserNameUpdated", "ManufacturerPermissionsForCurrentUser" };
            foreach (var source in typeof(CatalogArticleDto).GetProperties().Where(p => !keep.Contains(p.Name)))
            {
                var target = typeof(DeviceDto).GetProperty(source.Name);
                object value = source.GetValue(article);
                if (target != null && target.CanWrite && value != null && target.PropertyType.IsAssignableFrom(source.PropertyType))
                {
                    target.SetValue(device, value);
                }
            }

            device.DeviceClassId = article.DeviceClassId ?? device.DeviceClassId;
            composedDevice.Device = device;
            composedDevice.DocumentLinks = (composedDevice.DocumentLinks ?? new List<DeviceDocumentLinkDto>()).Concat(GetCatalogArticleDocumentLinksByCatalogArticleId(catalogArticleId)
                .Where(l => composedDevice.DocumentLinks == null || composedDevice.DocumentLinks.All(d => d.DeviceDocumentId != l.DeviceDocumentId))
                .Select(l => new DeviceDocumentLinkDto { DeviceId = device.Id ?? 0, DeviceDocumentId = l.DeviceDocumentId })).ToList();
            return composedDevice;
        }

        public IList<CatalogArticleDto> FindSimilarCatalogArticlesBy(int manufacturerId, string articleNumber, string articleType)
        {
            Func<string, string> plain = s => new string((s ?? string.Empty).Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();
            return Store.Where<CatalogArticleDto>(("ManufacturerId", manufacturerId))
                .Where(a => (!string.IsNullOrEmpty(articleNumber) && plain(a.ArticleNumber) == plain(articleNumber)) || (!string.IsNullOrEmpty(articleType) && plain(a.ArticleType) == plain(articleType))).ToList();
        }

        public CatalogArticleImportAnalyzationResultDto AnalyzeImport(byte[] excelData, CatalogArticleImportSettingsDto catalogArticleImportSettings) => throw new NotSupportedException();

        public void CreateImportJob(string fileName, Guid uploadIdentifier, CatalogArticleImportSettingsDto catalogArticleImportSettings) => throw new NotSupportedException();

        public IList<CatalogArticleDto> GetCatalogArticlesByIds(IList<int> catalogArticleIds) => Store.Where<CatalogArticleDto>(("Id", catalogArticleIds));

        public IList<CatalogArticleDto> SaveCatalogArticleMassData(IList<CatalogArticleDto> catalogArticles) => catalogArticles.Select(SaveCatalogArticle).ToList();

        public void DeleteCatalogArticle(CatalogArticleDto catalogArticle)
        {
            Store.Where<CatalogArticleDocumentLinkDto>(("CatalogArticleId", catalogArticle.Id)).ForEach(Store.Delete);
            Store.Delete(catalogArticle);
        }

        public void DeleteCatalogArticles(IList<CatalogArticleDto> catalogArticle) => catalogArticle.ToList().ForEach(DeleteCatalogArticle);

        public byte[] DownloadCatalogArticleImportTemplate(CatalogArticleTemplateInformationDto catalogArticleTemplateInformation) => throw new NotSupportedException();

        public void ReanalyzeCatalogArticlesForManufacturer(int manufacturerId)
        {
            // Links each article of the manufacturer to the device with its article number, if there is one.
            foreach (CatalogArticleDto article in Store.Where<CatalogArticleDto>(("ManufacturerId", manufacturerId)))
            {
                article.DeviceId = Store.All<DeviceDto>().FirstOrDefault(d => d.ManufacturerId == manufacturerId && string.Equals(d.ArticleNumber, article.ArticleNumber, StringComparison.OrdinalIgnoreCase))?.Id;
            }
        }

        public IList<CatalogArticleDocumentLinkDto> GetCatalogArticleDocumentLinksByCatalogArticleId(int catalogArticleId) => Store.Where<CatalogArticleDocumentLinkDto>(("catalogArticleId", catalogArticleId));

        public IList<CatalogArticlePropertyDefinitionDto> GetAllArticlePropertyDefinitions() => Store.All<CatalogArticlePropertyDefinitionDto>().ToList();

        public IList<CatalogArticleDocumentLinkDto> SaveCatalogArticleDocumentLinks(IList<CatalogArticleDocumentLinkDto> dtos) => Store.SaveAll(dtos);

        public byte[] CreatePrintoLuxInDesignExportFor(int manufacturerId) => throw new NotSupportedException();

        public void CreateCatalogArticlePropertyDefinitionToDeviceClassLinks(int catalogArticlePropertyDefinitionId, IList<int> deviceClassIds)
        {
            CatalogArticlePropertyDefinitionDto definition = Definition(catalogArticlePropertyDefinitionId);
            definition.DeviceClassIds = definition.DeviceClassIds.Union(deviceClassIds).ToList();
        }

        public void RemoveCatalogArticlePropertyDefinitionToDeviceClassLinks(int catalogArticlePropertyDefinitionId, IList<int> deviceClassIds)
        {
            CatalogArticlePropertyDefinitionDto definition = Definition(catalogArticlePropertyDefinitionId);
            definition.DeviceClassIds = definition.DeviceClassIds.Except(deviceClassIds).ToList();
        }

        private static CatalogArticlePropertyDefinitionDto Definition(int id)
        {
            CatalogArticlePropertyDefinitionDto definition = Store.Get<CatalogArticlePropertyDefinitionDto>(id) ?? throw new ArgumentException("Unknown property definition " + id);
            definition.DeviceClassIds = definition.DeviceClassIds ?? new List<int>();
            return definition;
        }
    }
}
