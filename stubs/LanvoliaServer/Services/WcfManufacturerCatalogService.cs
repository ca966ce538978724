// Stand-in of the Lanvolia server: IWcfManufacturerCatalogService over the in-memory Store; calls belong to the Session's user.
// CreatePrintoLuxInDesignExportFor writes no InDesign file (no served package writes one): a plain tab-separated text of the manufacturer's catalogue articles.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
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

            string language = Session.DataLanguage;
            if (others.Any(d => string.Equals(WcfNodeService.InLanguage(d.PropertyName, language), WcfNodeService.InLanguage(definition.PropertyName, language), StringComparison.OrdinalIgnoreCase)))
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

        public CatalogArticleImportAnalyzationResultDto AnalyzeImport(byte[] excelData, CatalogArticleImportSettingsDto catalogArticleImportSettings)
        {
            int manufacturerId = catalogArticleImportSettings.ManufacturerId;
            List<Dictionary<string, string>> rows = Workbooks.Read(excelData);
            var result = new CatalogArticleImportAnalyzationResultDto
            {
                UnknownColumns = rows.SelectMany(r => r.Keys).Distinct().Except(Columns(manufacturerId)).ToList(),
                UnknownDeviceClasses = rows.Select(r => Cell(r, "DeviceClassName")).Where(c => c != string.Empty && !Store.Where<DeviceClassDto>(("ManufacturerId", manufacturerId), ("DeviceClassName", c)).Any()).Distinct().ToList(),
                UnknownMatchCodes = rows.SelectMany(MatchCodes).Where(m => !Documents(manufacturerId, m).Any()).Distinct().ToList(),
                IsAnyDeviceClassEmpty = rows.Any(r => Cell(r, "DeviceClassName") == string.Empty),
            };

            // Successful as far as the client shows it (unknown columns and device classes); an empty device class leaves the article unclassified.
            result.Successful = !result.UnknownColumns.Any() && !result.UnknownDeviceClasses.Any();
            return result;
        }

        public void CreateImportJob(string fileName, Guid uploadIdentifier, CatalogArticleImportSettingsDto catalogArticleImportSettings)
        {
            // The import runs at once on the committed upload: a row saves the article of its number (new or the manufacturer's one), an unknown device class leaves it unclassified.
            int manufacturerId = catalogArticleImportSettings.ManufacturerId;
            byte[] data = Store.Uploads[uploadIdentifier].ToArray();
            Store.Uploads.Remove(uploadIdentifier);
            CatalogArticleImportAnalyzationResultDto analysis = AnalyzeImport(data, catalogArticleImportSettings);
            CultureInfo culture = CultureInfo.GetCultureInfo(catalogArticleImportSettings.NumberLanguageCode ?? string.Empty);
            List<Dictionary<string, string>> rows = Workbooks.Read(data);
            foreach (Dictionary<string, string> row in rows)
            {
                CatalogArticleDto article = Store.Where<CatalogArticleDto>(("ManufacturerId", manufacturerId), ("ArticleNumber", Cell(row, "ArticleNumber"))).FirstOrDefault() ?? new CatalogArticleDto { ManufacturerId = manufacturerId };
                foreach (PropertyInfo column in ArticleColumns.Where(c => row.ContainsKey(c.Name)))
                {
                    string text = Cell(row, column.Name);
                    column.SetValue(article, text == string.Empty ? null : column.PropertyType == typeof(string) ? text : Convert.ChangeType(text, Nullable.GetUnderlyingType(column.PropertyType), culture));
                }

                article.DeviceClassId = Store.Where<DeviceClassDto>(("ManufacturerId", manufacturerId), ("DeviceClassName", article.DeviceClassName ?? string.Empty)).FirstOrDefault()?.Id;
                article.Properties = Definitions(manufacturerId).Where(d => Cell(row, d.KeyName) != string.Empty).Select(d => Property(d, Cell(row, d.KeyName), culture)).ToList();
                SaveCatalogArticle(article).Properties.ForEach(p => p.CatalogArticleId = article.Id.Value);
                SaveCatalogArticleDocumentLinks(MatchCodes(row).SelectMany(m => Documents(manufacturerId, m))
                    .Where(d => !GetCatalogArticleDocumentLinksByCatalogArticleId(article.Id.Value).Any(l => l.DeviceDocumentId == d.Id))
                    .Select(d => new CatalogArticleDocumentLinkDto { CatalogArticleId = article.Id.Value, DeviceDocumentId = d.Id.Value }).ToList());
            }

            var parameters = new CatalogArticleExcelImportJobParametersDto { Filename = fileName, CatalogArticleImportSettings = catalogArticleImportSettings };
            JobDto job = Store.Get<JobDto>(WcfReportService.Run(JobTypeEnum.CatalogArticleExcelImportVersion1, parameters, null, token => new CatalogArticleExcelImportJobResultDto
            {
                UnknownColumns = analysis.UnknownColumns, UnknownDeviceClasses = analysis.UnknownDeviceClasses, UnknownMatchCodes = analysis.UnknownMatchCodes, IsAnyDeviceClassEmpty = analysis.IsAnyDeviceClassEmpty,
            }));
            job.CompletedWithIssue = !analysis.Successful;
            job.ResultText = rows.Count + " catalogue articles imported";
        }

        public IList<CatalogArticleDto> GetCatalogArticlesByIds(IList<int> catalogArticleIds) => Store.Where<CatalogArticleDto>(("Id", catalogArticleIds));

        public IList<CatalogArticleDto> SaveCatalogArticleMassData(IList<CatalogArticleDto> catalogArticles) => catalogArticles.Select(SaveCatalogArticle).ToList();

        public void DeleteCatalogArticle(CatalogArticleDto catalogArticle)
        {
            Store.Where<CatalogArticleDocumentLinkDto>(("CatalogArticleId", catalogArticle.Id)).ForEach(Store.Delete);
            Store.Delete(catalogArticle);
        }

        public void DeleteCatalogArticles(IList<CatalogArticleDto> catalogArticle) => catalogArticle.ToList().ForEach(DeleteCatalogArticle);

        public byte[] DownloadCatalogArticleImportTemplate(CatalogArticleTemplateInformationDto catalogArticleTemplateInformation) => Workbooks.Write("CatalogArticles", Columns(catalogArticleTemplateInformation.ManufacturerId), new List<IList<object>>());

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

        public byte[] CreatePrintoLuxInDesignExportFor(int manufacturerId)
        {
            // A header line of the columns, then a line for each catalogue article: its own fields and the values of the manufacturer's properties.
            IList<CatalogArticlePropertyDefinitionDto> definitions = GetCatalogArticlePropertyDefinitionsByManufacturerId(manufacturerId);
            var header = ArticleColumns.Select(c => c.Name).Concat(definitions.Select(d => d.KeyName)).Cast<object>();
            var lines = Store.Where<CatalogArticleDto>(("ManufacturerId", manufacturerId)).Select(a => ArticleColumns.Select(c => c.GetValue(a))
                .Concat(definitions.Select(d => a.Properties?.Where(p => p.PropertyDefinitionId == d.Id).Select(p => Store.ValueOf(p, "PropertyValue")).FirstOrDefault())));
            return Encoding.UTF8.GetBytes(string.Join("\r\n", new[] { header }.Concat(lines).Select(l => string.Join("\t", l.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture))))));
        }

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

        /// <summary>The article's fields a catalogue import sets and the InDesign export writes: its texts and numbers, but its ids, manufacturer and users.</summary>
        private static readonly PropertyInfo[] ArticleColumns = typeof(CatalogArticleDto).GetProperties()
            .Where(p => new[] { typeof(string), typeof(float?), typeof(int?) }.Contains(p.PropertyType) && !p.Name.EndsWith("Id") && !p.Name.StartsWith("UserName") && p.Name != "ManufacturerName").ToArray();

        /// <summary>The columns of a manufacturer's catalogue import: the article's fields, the match codes of its device documents, the key names of the manufacturer's properties.</summary>
        private static List<string> Columns(int manufacturerId) => ArticleColumns.Select(c => c.Name).Concat(new[] { "MatchCode" }).Concat(Definitions(manufacturerId).Select(d => d.KeyName)).ToList();

        /// <summary>The manufacturer's property definitions that take a value (a virtual property is computed).</summary>
        private static IEnumerable<CatalogArticlePropertyDefinitionDto> Definitions(int manufacturerId) => Store.Where<CatalogArticlePropertyDefinitionDto>(("ManufacturerId", manufacturerId)).Where(d => !(d is CatalogArticleVirtualPropertyDefinitionDto));

        private static string Cell(Dictionary<string, string> row, string column) => row.TryGetValue(column, out string text) ? text.Trim() : string.Empty;

        private static IEnumerable<string> MatchCodes(Dictionary<string, string> row) => Cell(row, "MatchCode").Split(';').Select(m => m.Trim()).Where(m => m != string.Empty);

        private static List<DeviceDocumentDto> Documents(int manufacturerId, string matchCode) => Store.Where<DeviceDocumentDto>(("ManufacturerId", manufacturerId), ("MatchCode", matchCode));

        private static CatalogArticlePropertyDto Property(CatalogArticlePropertyDefinitionDto definition, string text, CultureInfo culture)
        {
            CatalogArticlePropertyDto property = definition is CatalogArticleNumberPropertyDefinitionDto
                ? new CatalogArticleNumberPropertyDto { PropertyValue = decimal.Parse(text, culture) }
                : (CatalogArticlePropertyDto)new CatalogArticleStringPropertyDto { PropertyValue = text };
            property.PropertyDefinitionId = definition.Id.Value;
            property.PropertyName = definition.PropertyName;
            return property;
        }

        private static CatalogArticlePropertyDefinitionDto Definition(int id)
        {
            CatalogArticlePropertyDefinitionDto definition = Store.Get<CatalogArticlePropertyDefinitionDto>(id) ?? throw new ArgumentException("Unknown property definition " + id);
            definition.DeviceClassIds = definition.DeviceClassIds ?? new List<int>();
            return definition;
        }
    }
}
