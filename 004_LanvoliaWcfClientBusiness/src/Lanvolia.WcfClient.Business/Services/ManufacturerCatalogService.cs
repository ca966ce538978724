/*
 * Adapts catalog article operations between client entities and WCF DTOs. Most methods map their
 * arguments with AutoMapper's static Mapper, make one call to the manufacturer catalog access
 * layer, and map the reply back. Deletes, link changes, reanalysis and the export instead pass ids
 * straight through. The class keeps no state besides that access dependency, so its methods can be
 * called in any order. Property definitions are the polymorphic case: saving one picks the
 * concrete entity and DTO types from its FormatType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Services
{
    internal class ManufacturerCatalogService : IManufacturerCatalogService
    {
        private readonly IManufacturerCatalogServiceAccess _manufacturerCatalogServiceAccess;

        public ManufacturerCatalogService(IManufacturerCatalogServiceAccess manufacturerCatalogServiceAccess)
        {
            _manufacturerCatalogServiceAccess = manufacturerCatalogServiceAccess;
        }

        public CatalogArticle GetArticleById(int catalogArticleId)
        {
            var catalogArticleDto = _manufacturerCatalogServiceAccess.GetCatalogArticleById(catalogArticleId);

            return Mapper.Map<CatalogArticleDto, CatalogArticle>(catalogArticleDto);
        }

        /// <summary>
        /// The result is a new entity mapped from the access layer's reply; the instance passed in
        /// is not updated.
        /// </summary>
        public CatalogArticle SaveCatalogArticle(CatalogArticle catalogArticle)
        {
            return
                Mapper.Map<CatalogArticleDto, CatalogArticle>(
                    _manufacturerCatalogServiceAccess.SaveCatalogArticle(Mapper.Map<CatalogArticle, CatalogArticleDto>(catalogArticle)));
        }

        public IList<CatalogArticle> GetCatalogArticlesByDeviceClassIds(List<int> deviceClassIds)
        {
            // ToList is needed because the mapping is declared for List<CatalogArticleDto>. The
            // second ToList copies the mapped list for the IList return.
            var catalogIdDtos = _manufacturerCatalogServiceAccess.GetCatalogArticlesByDeviceClassIds(deviceClassIds).ToList();

            return Mapper.Map<List<CatalogArticleDto>, List<CatalogArticle>>(catalogIdDtos).ToList();
        }

        /// <summary>
        /// Ids are passed through unchanged, with no mapping or local checks.
        /// </summary>
        public void DeleteCatalogArticlesByIds(List<int> catalogArticleIds)
        {
            _manufacturerCatalogServiceAccess.DeleteCatalogArticlesByIds(catalogArticleIds);
        }

        public IEnumerable<CatalogArticle> GetCatalogArticlesByIds(List<int> catalogArticleIds)
        {
            var articles = _manufacturerCatalogServiceAccess.GetCatalogArticlesByIds(catalogArticleIds).ToList();

            return Mapper.Map<List<CatalogArticleDto>, List<CatalogArticle>>(articles);
        }

        /// <summary>
        /// The whole list is mapped and sent as one batch. The result is built from the access
        /// reply, so its order and count follow that reply rather than the input.
        /// </summary>
        public IEnumerable<CatalogArticle> SaveCatalogArticleMassData(List<CatalogArticle> catalogArticles)
        {
            var catalogArticleDtos = Mapper.Map<List<CatalogArticle>, List<CatalogArticleDto>>(catalogArticles);

            var saveCatalogArticleMassData = _manufacturerCatalogServiceAccess.SaveCatalogArticleMassData(catalogArticleDtos);

            var catalogArticlesResult = Mapper.Map<List<CatalogArticleDto>, List<CatalogArticle>>(saveCatalogArticleMassData.ToList());

            return catalogArticlesResult;
        }

        /// <summary>
        /// Dispatches on FormatType so that both the entity and the returned DTO can be cast to
        /// concrete types for Mapper.Map. FormatType must match the runtime type: a definition
        /// marked Number that is not a CatalogArticleNumberPropertyDefinition throws
        /// InvalidCastException. The access reply must likewise be the matching DTO subtype.
        /// </summary>
        public CatalogArticlePropertyDefinition SaveCatalogArticlePropertyDefinition(CatalogArticlePropertyDefinition catalogArticlePropertyDefinition)
        {
            if (catalogArticlePropertyDefinition.FormatType == CatalogArticlePropertyDefinitionFormatType.Number)
            {
                var catalogArticleNumberPropertyDefinitionDto =
                    Mapper.Map<CatalogArticleNumberPropertyDefinition, CatalogArticleNumberPropertyDefinitionDto>(
                        (CatalogArticleNumberPropertyDefinition)catalogArticlePropertyDefinition);
                var catalogArticleNumberPropertyDefinitionResultDto =
                    (CatalogArticleNumberPropertyDefinitionDto)_manufacturerCatalogServiceAccess.SaveCatalogArticlePropertyDefinition(catalogArticleNumberPropertyDefinitionDto);
                return Mapper.Map<CatalogArticleNumberPropertyDefinitionDto, CatalogArticleNumberPropertyDefinition>(
                    catalogArticleNumberPropertyDefinitionResultDto);
            }
            if (catalogArticlePropertyDefinition.FormatType == CatalogArticlePropertyDefinitionFormatType.String)
            {
                var catalogArticleStringPropertyDefinitionDto =
                    Mapper.Map<CatalogArticleStringPropertyDefinition, CatalogArticleStringPropertyDefinitionDto>(
                        (CatalogArticleStringPropertyDefinition)catalogArticlePropertyDefinition);
                var catalogArticleStringPropertyDefinitionResultDto =
                    (CatalogArticleStringPropertyDefinitionDto)_manufacturerCatalogServiceAccess.SaveCatalogArticlePropertyDefinition(catalogArticleStringPropertyDefinitionDto);
                return Mapper.Map<CatalogArticleStringPropertyDefinitionDto, CatalogArticleStringPropertyDefinition>(
                    catalogArticleStringPropertyDefinitionResultDto);
            }
            if (catalogArticlePropertyDefinition.FormatType == CatalogArticlePropertyDefinitionFormatType.Virtual)
            {
                var catalogArticleVirtualPropertyDefinitionDto =
                    Mapper.Map<CatalogArticleVirtualPropertyDefinition, CatalogArticleVirtualPropertyDefinitionDto>(
                        (CatalogArticleVirtualPropertyDefinition)catalogArticlePropertyDefinition);
                var catalogArticleVirtualPropertyDefinitionResultDto =
                    (CatalogArticleVirtualPropertyDefinitionDto)_manufacturerCatalogServiceAccess.SaveCatalogArticlePropertyDefinition(catalogArticleVirtualPropertyDefinitionDto);
                return Mapper.Map<CatalogArticleVirtualPropertyDefinitionDto, CatalogArticleVirtualPropertyDefinition>(
                    catalogArticleVirtualPropertyDefinitionResultDto);
            }
            // Reached for any FormatType other than Number, String or Virtual.
            throw new ArgumentException("Invalid catalog article property definition format type!");
        }

        public IList<CatalogArticle> GetUnclassifiedCatalogArticlesByManufacturer(int manufacturerId)
        {
            var unclassifiedCatalogArticleDtos = _manufacturerCatalogServiceAccess.GetUnclassifiedCatalogArticlesByManufacturer(manufacturerId);
            // ToList turns the access result into the List type that this mapping is declared for.
            return Mapper.Map<List<CatalogArticleDto>, List<CatalogArticle>>(unclassifiedCatalogArticleDtos.ToList());
        }

        public void DeleteCatalogArticlePropertyDefinitionsById(IEnumerable<int> catalogArticlePropertyDefinitionIds)
        {
            _manufacturerCatalogServiceAccess.DeleteCatalogArticlePropertyDefinitionsById(catalogArticlePropertyDefinitionIds);
        }

        /// <summary>
        /// The bytes from the access layer are returned unchanged; only the template information is
        /// mapped.
        /// </summary>
        public byte[] DownloadCatalogArticleImportTemplate(
            CatalogArticleTemplateInformation catalogArticleTemplateInformation)
        {
            return _manufacturerCatalogServiceAccess.DownloadCatalogArticleImportTemplate(
                Mapper.Map<CatalogArticleTemplateInformation, CatalogArticleTemplateInformationDto>(catalogArticleTemplateInformation));
        }

        /// <summary>
        /// The access call takes its arguments in a different order from this method: file name,
        /// upload identifier, then the mapped settings.
        /// </summary>
        public void CreateImportJob(string fileName, CatalogArticleImportSettings importSettings, Guid uploadIdentifier)
        {
            _manufacturerCatalogServiceAccess.CreateImportJob(fileName, uploadIdentifier,
                Mapper.Map<CatalogArticleImportSettings, CatalogArticleImportSettingsDto>(importSettings));
        }

        /// <summary>
        /// Only the article id is sent, whereas GetUpdatedComposedDeviceByCatalogArticle also sends
        /// an existing device.
        /// </summary>
        public ComposedDevice GetNewComposedDeviceByCatalogArticle(int catalogArticleId)
        {
            var composedDeviceDto = _manufacturerCatalogServiceAccess.GetNewComposedDeviceByCatalogArticle(catalogArticleId);
            return Mapper.Map<ComposedDeviceDto, ComposedDevice>(composedDeviceDto);
        }

        public void ReanalyzeCatalogArticles(int manufacturerId)
        {
            _manufacturerCatalogServiceAccess.ReanalyzeCatalogArticlesForManufacturer(manufacturerId);
        }

        public IEnumerable<CatalogArticlePropertyDefinition> GetAllArticlePropertyDefinitions()
        {
            var articlePropertyDefinitionDtos = _manufacturerCatalogServiceAccess.GetAllArticlePropertyDefinitions();
            // Uses the AutoMapperExtensions.Map helper on the access result, which is not first
            // turned into a list.
            return AutoMapperExtensions.Map<CatalogArticlePropertyDefinitionDto, CatalogArticlePropertyDefinition>(articlePropertyDefinitionDtos);
        }

        /// <summary>
        /// documentLinks is enumerated once by ToList so it can be mapped as a List. The links
        /// returned come from the access reply, not the input.
        /// </summary>
        public IEnumerable<CatalogArticleDocumentLink> SaveCatalogArticleDocumentLinks(IEnumerable<CatalogArticleDocumentLink> documentLinks)
        {
            var documentLinksDtos =
                _manufacturerCatalogServiceAccess.SaveCatalogArticleDocumentLinks(
                    Mapper.Map<List<CatalogArticleDocumentLink>, List<CatalogArticleDocumentLinkDto>>(documentLinks.ToList()));

            return Mapper.Map<List<CatalogArticleDocumentLinkDto>, List<CatalogArticleDocumentLink>>(documentLinksDtos.ToList());
        }

        public List<CatalogArticleDocumentLink> GetCatalogArticleDocumentLinksByCatalogArticleId(int catalogArticleId)
        {
            // The access result goes to Mapper.Map without conversion, so that call must yield a
            // List<CatalogArticleDocumentLinkDto>.
            return Mapper.Map<List<CatalogArticleDocumentLinkDto>,
                List<CatalogArticleDocumentLink>>(_manufacturerCatalogServiceAccess.GetCatalogArticleDocumentLinksByCatalogArticleId(catalogArticleId));
        }

        public void CopyCatalogArticlePropertyDefinitionToAllOtherDeviceClasses(int catalogArticlePropertyDefinitionId)
        {
            _manufacturerCatalogServiceAccess.CopyCatalogArticlePropertyDefinitionToAllOtherDeviceClasses(catalogArticlePropertyDefinitionId);
        }

        public byte[] CreatePrintoLuxInDesignExportFor(int manufacturerId)
        {
            return _manufacturerCatalogServiceAccess.CreatePrintoLuxInDesignExportFor(manufacturerId);
        }

        /// <summary>
        /// The file content is sent as the raw byte array; only the settings and the analysis
        /// result are mapped.
        /// </summary>
        public CatalogArticleImportAnalyzationResult AnalyzeImport(byte[] fileContent, CatalogArticleImportSettings settings)
        {
            return Mapper.Map<CatalogArticleImportAnalyzationResultDto, CatalogArticleImportAnalyzationResult>(
                _manufacturerCatalogServiceAccess.AnalyzeImport(
                    fileContent, Mapper.Map<CatalogArticleImportSettings, CatalogArticleImportSettingsDto>(settings)));
        }

        /// <summary>
        /// articleNumber and articleType are forwarded unchanged, with no null or empty check here.
        /// </summary>
        public IList<CatalogArticle> FindSimilarCatalogArticlesBy(
            int manufacturerId, string articleNumber, string articleType)
        {
            return Mapper.Map<IList<CatalogArticleDto>, IList<CatalogArticle>>(
                    _manufacturerCatalogServiceAccess.FindSimilarCatalogArticlesBy(manufacturerId, articleNumber, articleType));
        }

        /// <summary>
        /// The current device is mapped to a DTO and sent along with the article id. A new entity
        /// is built from the reply, and the device passed in is not changed.
        /// </summary>
        public ComposedDevice GetUpdatedComposedDeviceByCatalogArticle(ComposedDevice composedDevice, int catalogArticleId)
        {
            var updatedComposedDeviceDto = _manufacturerCatalogServiceAccess.GetUpdatedComposedDeviceByCatalogArticle(
                Mapper.Map<ComposedDevice, ComposedDeviceDto>(composedDevice), catalogArticleId);

            return Mapper.Map<ComposedDeviceDto, ComposedDevice>(updatedComposedDeviceDto);
        }

        public IList<CatalogArticlePropertyDefinition> GetCatalogArticlePropertyDefinitionsByManufacturerId(int manufacturerId)
        {
            return Mapper.Map<IList<CatalogArticlePropertyDefinitionDto>, IList<CatalogArticlePropertyDefinition>>(
                _manufacturerCatalogServiceAccess.GetCatalogArticlePropertyDefinitionsByManufacturerId(manufacturerId));
        }

        /// <summary>
        /// Adding and removing links take the same definition id and device class list, and both
        /// pass through without mapping.
        /// </summary>
        public void CreateCatalogArticlePropertyDefinitionToDeviceClassLink(int catalogArticlePropertyDefinitionId, IList<int> deviceClassIds)
        {
            _manufacturerCatalogServiceAccess.CreateCatalogArticlePropertyDefinitionToDeviceClassLink(catalogArticlePropertyDefinitionId, deviceClassIds);
        }

        public void RemoveCatalogArticlePropertyDefinitionToDeviceClassLinks(int catalogArticlePropertyDefinitionId, IList<int> deviceClassIds)
        {
            _manufacturerCatalogServiceAccess.RemoveCatalogArticlePropertyDefinitionToDeviceClassLinks(catalogArticlePropertyDefinitionId, deviceClassIds);
        }
    }
}
