/*
 * Declares manufacturer lookup and maintenance: manufacturers, their name variants, managers,
 * property definitions and per-manufacturer property values, plus cache loading and an XML export
 * returned as bytes.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IManufacturerServiceAccess : IServiceAccess
    {
        void DeleteManufacturer(ManufacturerDto manufacturer);
        void DeleteManufacturerVariant(ManufacturerNameMappingDto dto);
        IEnumerable<ManufacturerDto> GetAllManufacturers();
        /// <summary>
        /// cacheId is nullable as in GetDevicesForCache, but this one returns the DTOs directly
        /// instead of a CacheResponseDto.
        /// </summary>
        IEnumerable<ManufacturerDto> GetManufacturersForCache(long? cacheId);
        IEnumerable<ManufacturerNameMappingDto> GetVariantsForManufacturers(IList<int> manufacturerIds);
        ManufacturerDto SaveManufacturer(ManufacturerDto map);
        ManufacturerNameMappingDto AddManufacturerVariant(ManufacturerNameMappingDto dto);
        IEnumerable<ManufacturerManagerDto> GetAllManufacturerManagers();
        ManufacturerDto GetManufacturerById(int manufacturerId);
        ManufacturerDto GetManufacturerByCompany(int companyId);
        IEnumerable<ManufacturerPropertyDefinitionDto> GetManufacturerPropertyDefinitions();
        IEnumerable<ManufacturerPropertyDefinitionDto> GetManufacturerPropertyDefinitionsForNode(int nodeId);
        ManufacturerPropertyDefinitionDto SaveManufacturerPropertyDefinition(ManufacturerPropertyDefinitionDto dto);
        void DeleteManufacturerPropertyDefinition(int manufacturerPropertyDefinitionId);
        IList<ManufacturerPropertyDto> GetManufacturerPropertiesByManufacturer(int manufacturerId);
        /// <summary>
        /// Saves a whole list in one call and returns an IList, so the caller gets an indexable
        /// result back.
        /// </summary>
        IList<ManufacturerPropertyDto> SaveManufacturerProperties(IList<ManufacturerPropertyDto> manufacturerPropertyDtos);
        /// <summary>
        /// uiLanguage is a plain string; the signature puts no format on it.
        /// </summary>
        byte[] DownloadManufacturersAsXml(string uiLanguage);
    }
}
