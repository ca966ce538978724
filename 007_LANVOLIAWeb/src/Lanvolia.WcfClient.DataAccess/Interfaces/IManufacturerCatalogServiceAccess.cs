/*
 * Declares manufacturer catalog management: catalog articles, their property definitions and
 * document links, and links between property definitions and device classes. Imports come in two
 * forms: AnalyzeImport takes the file bytes directly, while CreateImportJob carries no content,
 * only a file name and a Guid upload identifier.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IManufacturerCatalogServiceAccess : IServiceAccess
    {
        CatalogArticleDto GetCatalogArticleById(int catalogArticleId);
        CatalogArticleDto SaveCatalogArticle(CatalogArticleDto catalogArticleDto);
        IEnumerable<CatalogArticleDto> GetCatalogArticlesByDeviceClassIds(List<int> deviceClassIds);
        void DeleteCatalogArticlesByIds(IEnumerable<int> catalogArticleIds);
        IEnumerable<CatalogArticleDto> GetCatalogArticlesByIds(List<int> catalogArticleIds);
        /// <summary>
        /// Takes and returns a batch of article DTOs in one call; the result is an IEnumerable, so
        /// copy it before enumerating it more than once.
        /// </summary>
        IEnumerable<CatalogArticleDto> SaveCatalogArticleMassData(List<CatalogArticleDto> catalogArticleDtos);
        CatalogArticlePropertyDefinitionDto SaveCatalogArticlePropertyDefinition(CatalogArticlePropertyDefinitionDto catalogArticlePropertyDefinitionDto);
        IEnumerable<CatalogArticleDto> GetUnclassifiedCatalogArticlesByManufacturer(int manufacturerId);
        void DeleteCatalogArticlePropertyDefinitionsById(IEnumerable<int> catalogArticlePropertyDefinitionIds);
        byte[] DownloadCatalogArticleImportTemplate(CatalogArticleTemplateInformationDto atalogArticleTemplateInformationDto);
        void CreateImportJob(string fileName, System.Guid uploadIdentifier, CatalogArticleImportSettingsDto importSettings);
        ComposedDeviceDto GetNewComposedDeviceByCatalogArticle(int catalogArticleId);
        void ReanalyzeCatalogArticlesForManufacturer(int manufacturerId);
        IEnumerable<CatalogArticlePropertyDefinitionDto> GetAllArticlePropertyDefinitions();
        IEnumerable<CatalogArticleDocumentLinkDto> SaveCatalogArticleDocumentLinks(List<CatalogArticleDocumentLinkDto> dtos);
        List<CatalogArticleDocumentLinkDto> GetCatalogArticleDocumentLinksByCatalogArticleId(int catalogArticleId);
        void CopyCatalogArticlePropertyDefinitionToAllOtherDeviceClasses(int catalogArticlePropertyDefinitionId);
        byte[] CreatePrintoLuxInDesignExportFor(int manufacturerId);
        CatalogArticleImportAnalyzationResultDto AnalyzeImport(byte[] fileContent, CatalogArticleImportSettingsDto importSettings);
        /// <summary>
        /// Takes articleNumber and articleType as two strings of the same type, so swapping them is
        /// not caught at compile time.
        /// </summary>
        IList<CatalogArticleDto> FindSimilarCatalogArticlesBy(int manufacturerId, string articleNumber, string articleType);
        /// <summary>
        /// Takes an existing ComposedDeviceDto and returns one; the signature does not say whether
        /// the result is the same instance.
        /// </summary>
        ComposedDeviceDto GetUpdatedComposedDeviceByCatalogArticle(ComposedDeviceDto dto, int catalogArticleId);
        IList<CatalogArticlePropertyDefinitionDto> GetCatalogArticlePropertyDefinitionsByManufacturerId(int manufacturerId);
        /// <summary>
        /// Both link methods take one property definition id and a list of device class ids, so one
        /// call covers many classes.
        /// </summary>
        void CreateCatalogArticlePropertyDefinitionToDeviceClassLink(int catalogArticlePropertyDefinitionId, IList<int> deviceClassIds);
        void RemoveCatalogArticlePropertyDefinitionToDeviceClassLinks(int catalogArticlePropertyDefinitionId, IList<int> deviceClassIds);
    }
}
