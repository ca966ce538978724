using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Faults;
using System.Collections.Generic;
using System.ServiceModel;

namespace Lanvolia.WcfDto.ServiceContract
{
	/// <summary>
	/// Several operations come in single and list forms whose behavior differs. For example, only
	/// DeleteCatalogArticles documents that it silently skips articles linked to devices.
	/// </summary>
	[StandardFaults]
	[ServiceContract]
	public interface IWcfManufacturerCatalogService : IContract
	{
		/// <summary>
		/// Use the returned DTO. Changes the service makes, such as a new id, do not flow back into
		/// the argument.
		/// </summary>
		[OperationContract]
		CatalogArticleDto SaveCatalogArticle(CatalogArticleDto catalogArticleDto);

		[OperationContract]
		IList<CatalogArticleDto> GetCatalogArticlesByDeviceClassIds(IList<int> deviceClassIds);

		/// <summary>
		/// The IEnumerable is enumerated on the server and sent as a serialized collection, so the
		/// client gets materialized data with no deferred execution.
		/// </summary>
		[OperationContract]
		IEnumerable<CatalogArticleDto> GetUnclassifiedCatalogArticlesByManufacturer(int manufacturerId);

		/// <summary>
		/// The id is a catalog article id, not a device id.
		/// </summary>
		[OperationContract]
		CatalogArticleDto GetCatalogArticleById(int id);

		/// <summary>
		/// Deletes by id in bulk. An empty list sends a valid request.
		/// </summary>
		[OperationContract]
		void DeleteCatalogArticlePropertyDefinitions(IList<int> catalogArticlePropertyDefinitionIds);

		/// <summary>
		/// Crateas a new definition. CreateOrUpdateLanvoliaDefintion will be true by default
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(CatalogArticlePropertyDefinitionKeyNameAlreadyExistsFault))]
		[FaultContract(typeof(CatalogArticlePropertyDefinitionPropertyNameAlreadyExistsFault))]
		CatalogArticlePropertyDefinitionDto SaveCatalogArticlePropertyDefinition(CatalogArticlePropertyDefinitionDto catalogArticlePropertyDefinition);

		/// <summary>
		/// Custom Column Definitions for CatalogArticles
		/// </summary>
		[OperationContract]
		IList<CatalogArticlePropertyDefinitionDto> GetCatalogArticlePropertyDefinitionsByManufacturerId(int manufacturerId);

		/// <summary>
		/// Use the returned link DTO rather than the argument.
		/// </summary>
		[OperationContract]
		CatalogArticleDocumentLinkDto SaveCatalogArticleDocumentLink(CatalogArticleDocumentLinkDto dto);

		/// <summary>
		/// Takes the whole link DTO, not an id.
		/// </summary>
		[OperationContract]
		void DeleteCatalogArticleDocumentLink(CatalogArticleDocumentLinkDto dto);

		/// <summary>
		/// Builds a new composed device from the article. GetUpdatedComposedDeviceByCatalogArticle
		/// instead starts from an existing one.
		/// </summary>
		[OperationContract]
		ComposedDeviceDto GetNewComposedDeviceByCatalogArticle(int catalogArticleId);

		/// <summary>
		/// The composedDevice argument is a serialized copy, so the updated state is only in the
		/// return value.
		/// </summary>
		[OperationContract]
		ComposedDeviceDto GetUpdatedComposedDeviceByCatalogArticle(ComposedDeviceDto composedDevice, int catalogArticleId);

		/// <summary>
		/// Checks for a given articleNumber, manfuacturer and articleType if there are already any devices in the system.
		/// </summary>
		[OperationContract]
		IList<CatalogArticleDto> FindSimilarCatalogArticlesBy(int manufacturerId, string articleNumber, string articleType);

		/// <summary>
		/// Does NOT import any data to the server.
		/// Analyzes an uploaded file with the settings provided and returns ever change that will happen if the user decides to import this data.
		/// </summary>
		[OperationContract]
		CatalogArticleImportAnalyzationResultDto AnalyzeImport(
				byte[] excelData,
				CatalogArticleImportSettingsDto catalogArticleImportSettings);

		/// <summary>
		/// Creates a job (if neccessary) to import the given catalog articles. If there is no job the import will already finish within this call.
		/// </summary>
		[OperationContract]
		void CreateImportJob(string fileName, System.Guid uploadIdentifier, CatalogArticleImportSettingsDto catalogArticleImportSettings);

		/// <summary>
		/// Used to retrieve catalog articles by a given list of ids.
		/// </summary>
		[OperationContract]
		IList<CatalogArticleDto> GetCatalogArticlesByIds(IList<int> catalogArticleIds);

		/// <summary>
		/// Assumes, that the given catalogArticles are properly set up for a mass save. (Manufacturer, Classification, ...)
		/// </summary>
		[OperationContract]
		IList<CatalogArticleDto> SaveCatalogArticleMassData(IList<CatalogArticleDto> catalogArticles);

		/// <summary>
		/// Declares no typed fault for articles linked to devices. Only the list form documents
		/// skipping such articles.
		/// </summary>
		[OperationContract]
		void DeleteCatalogArticle(CatalogArticleDto catalogArticle);

		/// <summary>
		/// Will silently skip catalog articles that are connected to devices.
		/// </summary>
		[OperationContract]
		void DeleteCatalogArticles(IList<CatalogArticleDto> catalogArticle);

		/// <summary>
		/// Will download the CatalogArticleImport template without any entries
		/// </summary>
		[OperationContract]
		byte[] DownloadCatalogArticleImportTemplate(CatalogArticleTemplateInformationDto catalogArticleTemplateInformation);

		/// <summary>
		/// Reanalyzes all available catalog articles for a given manufacturer. This will not modify any device.
		/// Usually needed after reassigning articles or editing their manufacturer.
		/// </summary>
		[OperationContract]
		void ReanalyzeCatalogArticlesForManufacturer(int manufacturerId);

		/// <summary>
		/// Scoped to one article.
		/// </summary>
		[OperationContract]
		IList<CatalogArticleDocumentLinkDto> GetCatalogArticleDocumentLinksByCatalogArticleId(int catalogArticleId);

		/// <summary>
		/// Not scoped by manufacturer, unlike GetCatalogArticlePropertyDefinitionsByManufacturerId.
		/// </summary>
		[OperationContract]
		IList<CatalogArticlePropertyDefinitionDto> GetAllArticlePropertyDefinitions();

		/// <summary>
		/// Returns the saved links, which the caller uses in place of the sent list.
		/// </summary>
		[OperationContract]
		IList<CatalogArticleDocumentLinkDto> SaveCatalogArticleDocumentLinks(IList<CatalogArticleDocumentLinkDto> dtos);

		/// <summary>
		/// Returns the printolux inDesige export as a byte[]
		/// </summary>
		[OperationContract]
		byte[] CreatePrintoLuxInDesignExportFor(int manufacturerId);

		/// <summary>
		/// Relinks the CatalogArticlePropertyDefinitionDto with the given DeviceClassIds
		/// </summary>
		[OperationContract]
		void CreateCatalogArticlePropertyDefinitionToDeviceClassLinks(int catalogArticlePropertyDefinitionId, IList<int> deviceClassIds);

		/// <summary>
		/// Removes all definition links for a given definition id
		/// </summary>
		[OperationContract]
		void RemoveCatalogArticlePropertyDefinitionToDeviceClassLinks(int catalogArticlePropertyDefinitionId, IList<int> deviceClassIds);

	}
}
