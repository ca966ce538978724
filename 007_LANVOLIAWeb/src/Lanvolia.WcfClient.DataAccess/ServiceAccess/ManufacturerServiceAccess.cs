/*
 * Gives the client one access point for manufacturers, their name mappings (called variants here),
 * managers, property definitions, property values and an XML export, all forwarded to the injected
 * WCF manufacturer service. Only the cache-based manufacturer list goes to a second injected
 * service, the WCF cache service. No method adds logic; each returns the service result as is, and
 * the two services share no state through this class.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class ManufacturerServiceAccess : IManufacturerServiceAccess
    {
        private readonly IWcfManufacturerService _manufacturerService;
        /// <summary>
        /// GetManufacturersForCache is the only method that uses this field; all other calls go
        /// through _manufacturerService.
        /// </summary>
        private readonly IWcfCacheService _cacheService;

        public ManufacturerServiceAccess(IWcfManufacturerService manufacturerService, IWcfCacheService cacheService)
        {
            _manufacturerService = manufacturerService;
            _cacheService = cacheService;
        }

        public void DeleteManufacturer(ManufacturerDto manufacturer)
        {
            _manufacturerService.DeleteManufacturer(manufacturer);
        }

        /// <summary>
        /// "Variant" in this class's method names corresponds to a name mapping in the service
        /// contract. The DTO is passed whole to the delete.
        /// </summary>
        public void DeleteManufacturerVariant(ManufacturerNameMappingDto dto)
        {
            _manufacturerService.DeleteManufacturerNameMapping(dto);
        }

        public IEnumerable<ManufacturerDto> GetAllManufacturers()
        {
            return _manufacturerService.GetManufacturers();
        }

        /// <summary>
        /// The nullable cache id is passed through unchanged, so a null reaches the cache service
        /// as null, and its meaning is decided there.
        /// </summary>
        public IEnumerable<ManufacturerDto> GetManufacturersForCache(long? cacheId)
        {
            return _cacheService.GetManufacturersForCache(cacheId);
        }

        /// <summary>
        /// Name mappings for all the given manufacturer ids are fetched in one call rather than one
        /// call per manufacturer.
        /// </summary>
        public IEnumerable<ManufacturerNameMappingDto> GetVariantsForManufacturers(IList<int> manufacturerIds)
        {
            return _manufacturerService.GetManufacturersNameMappings(manufacturerIds);
        }

        public ManufacturerDto SaveManufacturer(ManufacturerDto map)
        {
            return _manufacturerService.SaveManufacturer(map);
        }

        public ManufacturerNameMappingDto AddManufacturerVariant(ManufacturerNameMappingDto dto)
        {
            return _manufacturerService.AddManufacturerNameMapping(dto);
        }

        public IEnumerable<ManufacturerManagerDto> GetAllManufacturerManagers()
        {
            return _manufacturerService.GetAllManufacturerManagers();
        }

        public ManufacturerDto GetManufacturerById(int manufacturerId)
        {
            return _manufacturerService.GetManufacturerById(manufacturerId);
        }

        public ManufacturerDto GetManufacturerByCompany(int companyId)
        {
            return _manufacturerService.GetManufacturerByCompany(companyId);
        }

        public IEnumerable<ManufacturerPropertyDefinitionDto> GetManufacturerPropertyDefinitions()
        {
            return _manufacturerService.GetManufacturerPropertyDefinitions();
        }

        /// <summary>
        /// Unlike GetManufacturerPropertyDefinitions, this call is scoped by a node id that is
        /// handed to the service.
        /// </summary>
        public IEnumerable<ManufacturerPropertyDefinitionDto> GetManufacturerPropertyDefinitionsForNode(int nodeId)
        {
            return _manufacturerService.GetManufacturerPropertyDefinitionsForNode(nodeId);
        }

        public ManufacturerPropertyDefinitionDto SaveManufacturerPropertyDefinition(ManufacturerPropertyDefinitionDto dto)
        {
            return _manufacturerService.SaveManufacturerPropertyDefinition(dto);
        }

        public void DeleteManufacturerPropertyDefinition(int manufacturerPropertyDefinitionId)
        {
            _manufacturerService.DeleteManufacturerPropertyDefinition(manufacturerPropertyDefinitionId);
        }

        public IList<ManufacturerPropertyDto> GetManufacturerPropertiesByManufacturer(int manufacturerId)
        {
            return _manufacturerService.GetManufacturerPropertiesByManufacturer(manufacturerId);
        }

        /// <summary>
        /// The whole list is saved in one call, and the list the service returns is passed back
        /// unchanged.
        /// </summary>
        public IList<ManufacturerPropertyDto> SaveManufacturerProperties(IList<ManufacturerPropertyDto> manufacturerPropertyDtos)
        {
            return _manufacturerService.SaveManufacturerProperties(manufacturerPropertyDtos);
        }

        /// <summary>
        /// The export comes back as a byte array; the UI language string is passed on as given.
        /// </summary>
        public byte[] DownloadManufacturersAsXml(string uiLanguage)
        {
            return _manufacturerService.DownloadManufacturersAsXml(uiLanguage);
        }
    }
}
