namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System.Collections.Generic;

    using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
    using Lanvolia.WcfClient.Common.Entities.Devices;
    using Lanvolia.WcfClient.Common.Entities.Documents;

    /// <summary>
    /// The i manufacturer catalog service.
    /// </summary>
    public interface IManufacturerCatalogService
    {
        /// <summary>
        /// The get article by id.
        /// </summary>
        /// <param name="catalogArticleId">
        /// The catalog article id.
        /// </param>
        /// <returns>
        /// The <see cref="CatalogArticle"/>.
        /// </returns>
        CatalogArticle GetArticleById(int catalogArticleId);

        /// <summary>
        /// The save catalog article.
        /// </summary>
        /// <param name="catalogArticle">
        /// The catalog article.
        /// </param>
        /// <returns>
        /// The <see cref="CatalogArticle"/>.
        /// </returns>
        CatalogArticle SaveCatalogArticle(CatalogArticle catalogArticle);

        /// <summary>
        /// The get catalog articles by device class ids.
        /// </summary>
        /// <param name="deviceClassIds">
        /// The device class ids.
        /// </param>
        /// <returns>
        /// The <see cref="IList"/>.
        /// </returns>
        IList<CatalogArticle> GetCatalogArticlesByDeviceClassIds(List<int> deviceClassIds);

        /// <summary>
        /// The delete catalog articles by ids.
        /// </summary>
        /// <param name="catalogArticleIds">
        /// The catalog article ids.
        /// </param>
        void DeleteCatalogArticlesByIds(List<int> catalogArticleIds);

        /// <summary>
        /// The get catalog articles by ids.
        /// </summary>
        /// <param name="catalogArticleIds">
        /// The catalog article ids.
        /// </param>
        /// <returns>
        /// The <see cref="IEnumerable"/>.
        /// </returns>
        IEnumerable<CatalogArticle> GetCatalogArticlesByIds(List<int> catalogArticleIds);

        /// <summary>
        /// The save catalog article mass data.
        /// </summary>
        /// <param name="catalogArticles">
        /// The catalog articles.
        /// </param>
        /// <returns>
        /// The <see cref="IEnumerable"/>.
        /// </returns>
        IEnumerable<CatalogArticle> SaveCatalogArticleMassData(List<CatalogArticle> catalogArticles);

        /// <summary>
        /// The save catalog article property definition.
        /// </summary>
        /// <param name="catalogArticlePropertyDefinition">
        /// The catalog article property definition.
        /// </param>
        /// <returns>
        /// The <see cref="CatalogArticlePropertyDefinition"/>.
        /// </returns>
        CatalogArticlePropertyDefinition SaveCatalogArticlePropertyDefinition(CatalogArticlePropertyDefinition catalogArticlePropertyDefinition);

        /// <summary>
        /// The get unclassified catalog articles by manufacturer.
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <returns>
        /// The <see cref="IList"/>.
        /// </returns>
        IList<CatalogArticle> GetUnclassifiedCatalogArticlesByManufacturer(int manufacturerId);

        /// <summary>
        /// The delete catalog article property definitions by id.
        /// </summary>
        /// <param name="catalogArticlePropertyDefinitionIds">
        /// The catalog article property definition ids.
        /// </param>
        void DeleteCatalogArticlePropertyDefinitionsById(IEnumerable<int> catalogArticlePropertyDefinitionIds);

        /// <summary>
        /// The download catalog article import template.
        /// </summary>
        /// <param name="catalogArticleTemplateInformation">
        /// The catalog article template information.
        /// </param>
        /// <returns>
        /// The <see cref="byte[]"/>.
        /// </returns>
        byte[] DownloadCatalogArticleImportTemplate(CatalogArticleTemplateInformation catalogArticleTemplateInformation);

        /// <summary>
        /// The create import job.
        /// </summary>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        /// <param name="importSettings">
        /// The import settings.
        /// </param>
        /// <param name="uploadIdentifier">
        /// The upload identifier.
        /// </param>
        void CreateImportJob(string fileName, CatalogArticleImportSettings importSettings, System.Guid uploadIdentifier);

        /// <summary>
        /// The get new composed device by catalog article.
        /// </summary>
        /// <param name="catalogArticleId">
        /// The catalog article id.
        /// </param>
        /// <returns>
        /// The <see cref="ComposedDevice"/>.
        /// </returns>
        ComposedDevice GetNewComposedDeviceByCatalogArticle(int catalogArticleId);

        /// <summary>
        /// The reanalyze catalog articles.
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        void ReanalyzeCatalogArticles(int manufacturerId);

        /// <summary>
        /// The get all article property definitions.
        /// </summary>
        /// <returns>
        /// The <see cref="IEnumerable"/>.
        /// </returns>
        IEnumerable<CatalogArticlePropertyDefinition> GetAllArticlePropertyDefinitions();

        /// <summary>
        /// The save catalog article document links.
        /// </summary>
        /// <param name="documentLinks">
        /// The document links.
        /// </param>
        /// <returns>
        /// The <see cref="IEnumerable"/>.
        /// </returns>
        IEnumerable<CatalogArticleDocumentLink> SaveCatalogArticleDocumentLinks(IEnumerable<CatalogArticleDocumentLink> documentLinks);

        /// <summary>
        /// The get catalog article document links by catalog article id.
        /// </summary>
        /// <param name="catalogArticleId">
        /// The catalog article id.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<CatalogArticleDocumentLink> GetCatalogArticleDocumentLinksByCatalogArticleId(int catalogArticleId);

        /// <summary>
        /// The copy catalog article property definition to all other device classes.
        /// </summary>
        /// <param name="catalogArticlePropertyDefinitionId">
        /// The catalog article property definition id.
        /// </param>
        void CopyCatalogArticlePropertyDefinitionToAllOtherDeviceClasses(int catalogArticlePropertyDefinitionId);

        /// <summary>
        /// The create printo lux in design export for.
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <returns>
        /// The <see cref="byte[]"/>.
        /// </returns>
        byte[] CreatePrintoLuxInDesignExportFor(int manufacturerId);

        /// <summary>
        /// The analyze import.
        /// </summary>
        /// <param name="fileContent">
        /// The file content.
        /// </param>
        /// <param name="settings">
        /// The settings.
        /// </param>
        /// <returns>
        /// The <see cref="CatalogArticleImportAnalyzationResult"/>.
        /// </returns>
        CatalogArticleImportAnalyzationResult AnalyzeImport(byte[] fileContent, CatalogArticleImportSettings settings);

        /// <summary>
        /// The find similar catalog articles by.
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <param name="articleNumber">
        /// The article number.
        /// </param>
        /// <param name="articleType">
        /// The article type.
        /// </param>
        /// <returns>
        /// The <see cref="IList"/>.
        /// </returns>
        IList<CatalogArticle> FindSimilarCatalogArticlesBy(int manufacturerId, string articleNumber, string articleType);

        /// <summary>
        /// The get updated composed device by catalog article.
        /// </summary>
        /// <param name="composedDevice">
        /// The composed device.
        /// </param>
        /// <param name="catalogArticleId">
        /// The catalog article id.
        /// </param>
        /// <returns>
        /// The <see cref="ComposedDevice"/>.
        /// </returns>
        ComposedDevice GetUpdatedComposedDeviceByCatalogArticle(ComposedDevice composedDevice, int catalogArticleId);

        /// <summary>
        /// The get catalog article property definitions by manufacturer id.
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <returns>
        /// The <see cref="IList"/>.
        /// </returns>
        IList<CatalogArticlePropertyDefinition> GetCatalogArticlePropertyDefinitionsByManufacturerId(int manufacturerId);

        /// <summary>
        /// The remove catalog article property definition to device class links.
        /// </summary>
        /// <param name="catalogArticlePropertyDefinitionId">
        /// The catalog article property definition id.
        /// </param>
        /// <param name="deviceClassIds">
        /// The device class ids.
        /// </param>
        void RemoveCatalogArticlePropertyDefinitionToDeviceClassLinks(int catalogArticlePropertyDefinitionId, IList<int> deviceClassIds);

        /// <summary>
        /// The create catalog article property definition to device class link.
        /// </summary>
        /// <param name="catalogArticlePropertyDefinitionId">
        /// The catalog article property definition id.
        /// </param>
        /// <param name="deviceClassIds">
        /// The device class ids.
        /// </param>
        void CreateCatalogArticlePropertyDefinitionToDeviceClassLink(int catalogArticlePropertyDefinitionId, IList<int> deviceClassIds);
    }
}
