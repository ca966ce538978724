/*
 * Forwards manufacturer catalog operations (articles, property definitions, document links, import
 * templates and jobs, composed devices and exports) to one injected WCF catalog service. Most
 * methods pass arguments and results through untouched. The exceptions are: id sequences turned
 * into lists or id-only DTOs before sending, one returned sequence materialized into a List, and
 * one operation that is rejected locally without any service call.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
	public class ManufacturerCatalogServiceAccess : IManufacturerCatalogServiceAccess
	{
		private readonly IWcfManufacturerCatalogService _manufacturerCatalogService;

		public ManufacturerCatalogServiceAccess(IWcfManufacturerCatalogService manufacturerCatalogService)
		{
			_manufacturerCatalogService = manufacturerCatalogService;
		}

		public CatalogArticleDto GetCatalogArticleById(int catalogArticleId)
		{
			return _manufacturerCatalogService.GetCatalogArticleById(catalogArticleId);
		}

		/// <summary>
		/// Returns the DTO produced by the service rather than the one passed in, so callers should
		/// continue with the returned instance.
		/// </summary>
		public CatalogArticleDto SaveCatalogArticle(CatalogArticleDto catalogArticleDto)
		{
			return _manufacturerCatalogService.SaveCatalogArticle(catalogArticleDto);
		}

		/// <summary>
		/// The list of device class ids is sent as is; an empty list reaches the service unchanged.
		/// </summary>
		public IEnumerable<CatalogArticleDto> GetCatalogArticlesByDeviceClassIds(List<int> deviceClassIds)
		{
			return _manufacturerCatalogService.GetCatalogArticlesByDeviceClassIds(deviceClassIds);
		}

		/// <summary>
		/// The service deletes by DTO, so each id is wrapped in a new CatalogArticleDto with only
		/// Id set. For example, ids 4 and 7 become two DTOs with Id 4 and Id 7. Duplicate ids
		/// produce duplicate DTOs, and a null sequence makes Select throw before the service is
		/// called.
		/// </summary>
		public void DeleteCatalogArticlesByIds(IEnumerable<int> catalogArticleIds)
		{
			_manufacturerCatalogService.DeleteCatalogArticles(catalogArticleIds.Select(x => new CatalogArticleDto { Id = x }).ToList());
		}

		public IEnumerable<CatalogArticleDto> GetCatalogArticlesByIds(List<int> catalogArticleIds)
		{
			return _manufacturerCatalogService.GetCatalogArticlesByIds(catalogArticleIds);
		}

		public IEnumerable<CatalogArticleDto> SaveCatalogArticleMassData(List<CatalogArticleDto> catalogArticleDtos)
		{
			return _manufacturerCatalogService.SaveCatalogArticleMassData(catalogArticleDtos);
		}

		public CatalogArticlePropertyDefinitionDto SaveCatalogArticlePropertyDefinition(
			CatalogArticlePropertyDefinitionDto catalogArticlePropertyDefinitionDto)
		{
			return _manufacturerCatalogService.SaveCatalogArticlePropertyDefinition(catalogArticlePropertyDefinitionDto);
		}

		public IEnumerable<CatalogArticleDto> GetUnclassifiedCatalogArticlesByManufacturer(int manufacturerId)
		{
			return _manufacturerCatalogService.GetUnclassifiedCatalogArticlesByManufacturer(manufacturerId);
		}

		public void DeleteCatalogArticlePropertyDefinitionsById(IEnumerable<int> catalogArticlePropertyDefinitionIds)
		{
			// ToList enumerates the ids once so the service receives a concrete list; a null
			// argument throws ArgumentNullException from LINQ.
			_manufacturerCatalogService.DeleteCatalogArticlePropertyDefinitions(catalogArticlePropertyDefinitionIds.ToList());
		}

		/// <summary>
		/// Returns the template file content as a byte array produced by the service.
		/// </summary>
		public byte[] DownloadCatalogArticleImportTemplate(CatalogArticleTemplateInformationDto atalogArticleTemplateInformationDto)
		{
			return _manufacturerCatalogService.DownloadCatalogArticleImportTemplate(atalogArticleTemplateInformationDto);
		}

		/// <summary>
		/// uploadIdentifier is passed alongside the file name and the import settings in a single
		/// call.
		/// </summary>
		public void CreateImportJob(string fileName, System.Guid uploadIdentifier, CatalogArticleImportSettingsDto importSettings)
		{
			_manufacturerCatalogService.CreateImportJob(fileName, uploadIdentifier, importSettings);
		}

        public ComposedDeviceDto GetNewComposedDeviceByCatalogArticle(int catalogArticleId)
        {
            return _manufacturerCatalogService.GetNewComposedDeviceByCatalogArticle(catalogArticleId);
        }

        public void ReanalyzeCatalogArticlesForManufacturer(int manufacturerId)
        {
            _manufacturerCatalogService.ReanalyzeCatalogArticlesForManufacturer(manufacturerId);
        }

        public IEnumerable<CatalogArticlePropertyDefinitionDto> GetAllArticlePropertyDefinitions()
        {
            return _manufacturerCatalogService.GetAllArticlePropertyDefinitions();
        }

        public IEnumerable<CatalogArticleDocumentLinkDto> SaveCatalogArticleDocumentLinks(List<CatalogArticleDocumentLinkDto> dtos)
        {
            return _manufacturerCatalogService.SaveCatalogArticleDocumentLinks(dtos);
        }

        /// <summary>
        /// The service result is materialized with ToList; if the service returned null, ToList
        /// would throw ArgumentNullException.
        /// </summary>
        public List<CatalogArticleDocumentLinkDto> GetCatalogArticleDocumentLinksByCatalogArticleId(int catalogArticleId)
        {
            return _manufacturerCatalogService.GetCatalogArticleDocumentLinksByCatalogArticleId(catalogArticleId).ToList();
        }

        /// <summary>
        /// Throws NotSupportedException on every call and never reaches the service.
        /// </summary>
        public void CopyCatalogArticlePropertyDefinitionToAllOtherDeviceClasses(int catalogArticlePropertyDefinitionId)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Returns the export as raw bytes from the service, with no processing here.
        /// </summary>
        public byte[] CreatePrintoLuxInDesignExportFor(int manufacturerId)
        {
            return _manufacturerCatalogService.CreatePrintoLuxInDesignExportFor(manufacturerId);
        }

        public IList<CatalogArticleDto> FindSimilarCatalogArticlesBy(int manufacturerId, string articleNumber, string articleType)
        {
            return _manufacturerCatalogService.FindSimilarCatalogArticlesBy(manufacturerId, articleNumber, articleType);
        }

        /// <summary>
        /// The composed device DTO and the catalog article id go to the service together, and its
        /// returned DTO is passed back.
        /// </summary>
        public ComposedDeviceDto GetUpdatedComposedDeviceByCatalogArticle(ComposedDeviceDto dto, int catalogArticleId)
        {
            return _manufacturerCatalogService.GetUpdatedComposedDeviceByCatalogArticle(dto, catalogArticleId);
        }

        public IList<CatalogArticlePropertyDefinitionDto> GetCatalogArticlePropertyDefinitionsByManufacturerId(int manufacturerId)
        {
            return _manufacturerCatalogService.GetCatalogArticlePropertyDefinitionsByManufacturerId(manufacturerId);
        }

        public CatalogArticleImportAnalyzationResultDto AnalyzeImport(byte[] fileContent, CatalogArticleImportSettingsDto importSettings)
        {
            return _manufacturerCatalogService.AnalyzeImport(fileContent, importSettings);
        }

        /// <summary>
        /// Although this method's name is singular, it calls the plural link operation and sends
        /// all device class ids in one call.
        /// </summary>
        public void CreateCatalogArticlePropertyDefinitionToDeviceClassLink(int catalogArticlePropertyDefinitionId, IList<int> deviceClassIds)
        {
            _manufacturerCatalogService.CreateCatalogArticlePropertyDefinitionToDeviceClassLinks(catalogArticlePropertyDefinitionId, deviceClassIds);
        }

        /// <summary>
        /// Mirrors the create method above: one service call carries the whole list of device class
        /// ids.
        /// </summary>
        public void RemoveCatalogArticlePropertyDefinitionToDeviceClassLinks(int catalogArticlePropertyDefinitionId, IList<int> deviceClassIds)
        {
            _manufacturerCatalogService.RemoveCatalogArticlePropertyDefinitionToDeviceClassLinks(catalogArticlePropertyDefinitionId, deviceClassIds);
        }
    }
}
