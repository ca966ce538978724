/*
 * Serves manufacturer data to the client by mapping between client entities and WCF DTOs around
 * the injected manufacturer service access. Manufacturer list queries read from the injected
 * cache-and-lazy-load component rather than the service, and sort by name. Single lookups,
 * variants, managers and property data go to the service. Saving or deleting a manufacturer calls
 * the service first and only then updates the cache, so the cache changes only after the remote
 * call returns.
 */
using Autofac;
using AutoMapper;
using Lanvolia.WcfClient.Business.Caching;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanvolia.WcfClient.Business.Services
{
    public class ManufacturerService : ServiceBase, IManufacturerService
    {
        /// <summary>
        /// Supplies Languages, used only when saving a property definition.
        /// </summary>
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IManufacturerServiceAccess _manufacturersServiceAccess;
        /// <summary>
        /// Holds manufacturer DTOs; read by the list queries and updated by save and delete.
        /// </summary>
        private readonly ICacheAndLazyLoadManufacturers _cacheAndLazyLoadManufacturers;

        public ManufacturerService(IApplicationContextProvider applicationContextProvider, ICacheAndLazyLoadManufacturers cacheAndLazyLoadManufacturers, IManufacturerServiceAccess manufacturersServiceAccess)
        {
            _applicationContextProvider = applicationContextProvider;
            _manufacturersServiceAccess = manufacturersServiceAccess;
            _cacheAndLazyLoadManufacturers = cacheAndLazyLoadManufacturers;
        }

        public void DeleteManufacturer(Manufacturer manufacturer)
        {
            var dto = Mapper.Map<Manufacturer, ManufacturerDto>(manufacturer);
            _manufacturersServiceAccess.DeleteManufacturer(dto);

            // Runs after the remote delete, so a failing service call leaves the cache unchanged.
            _cacheAndLazyLoadManufacturers.TryDeleteManufacturer(dto);
        }

        public void DeleteManufacturerVariant(ManufacturerNameMapping item)
        {
            var dto = Mapper.Map<ManufacturerNameMapping, ManufacturerNameMappingDto>(item);
            _manufacturersServiceAccess.DeleteManufacturerVariant(dto);
        }

        public List<Manufacturer> GetAllManufacturersFromCache()
        {
            // The cached values are converted with MapToManufacturer before sorting by
            // ManufacturerName.
            return _cacheAndLazyLoadManufacturers.Manufacturers().MapToManufacturer().OrderBy(m => m.ManufacturerName).ToList();
        }

        public List<Manufacturer> GetManufacturersFromCache(List<int> manufacturerIds)
        {
            // Id.Value throws InvalidOperationException for any cached manufacturer without an Id.
            // Ids not in the cache are simply absent: ids [3, 99] with only 3 cached give one
            // item.
            return _cacheAndLazyLoadManufacturers.Manufacturers().MapToManufacturer().Where(m => manufacturerIds.Contains(m.Id.Value)).OrderBy(m => m.ManufacturerName).ToList();
        }

        public List<Manufacturer> GetManufacturersByRanking(IEnumerable<ManufacturerRanking> ranking)
        {
            // Builds on the full sorted cache list, so the result keeps name order; an empty
            // ranking gives an empty list.
            return GetAllManufacturersFromCache().Where(m => ranking.Contains(m.ManufacturerRanking)).ToList();
        }

        public List<ManufacturerNameMapping> GetVariantsForManufacturers(int? manufacturerId)
        {
            // A null id is rejected before any service call; a present value is wrapped in a
            // one-element list for the list form of the access call.
            if (!manufacturerId.HasValue)
            {
                throw new ArgumentException("No manufacturer selected!");
            }
            
            return _manufacturersServiceAccess.GetVariantsForManufacturers(new[] { manufacturerId.Value }.ToList()).Map<ManufacturerNameMappingDto, ManufacturerNameMapping>();
        }

        public List<ManufacturerNameMapping> GetVariantsForManufacturers(List<int> manufacturerIds)
        {
            return _manufacturersServiceAccess.GetVariantsForManufacturers(manufacturerIds).Map<ManufacturerNameMappingDto, ManufacturerNameMapping>();
        }

        public void SaveManufacturer(Manufacturer manufacturer)
        {
            var manufacturerDto = Mapper.Map<Manufacturer, ManufacturerDto>(manufacturer);
            // Trims whitespace at both ends, so " Foo " is saved as "Foo"; a null name throws
            // NullReferenceException here.
            manufacturerDto.ManufacturerName = manufacturerDto.ManufacturerName.TrimEnd().TrimStart();
            var result = _manufacturersServiceAccess.SaveManufacturer(manufacturerDto);
            // The server's result is copied onto the caller's manufacturer and then pushed into
            // the cache, so both reflect server-set values such as a new Id.
            Mapper.Map(result, manufacturer);
            _cacheAndLazyLoadManufacturers.UpdateManufacturer(result);
        }

        public ManufacturerNameMapping AddManufacturerVariant(ManufacturerNameMapping item)
        {
            var dto = Mapper.Map<ManufacturerNameMapping, ManufacturerNameMappingDto>(item);
            dto = _manufacturersServiceAccess.AddManufacturerVariant(dto);
            return Mapper.Map<ManufacturerNameMappingDto, ManufacturerNameMapping>(dto);
        }
        
        public List<ManufacturerManager> GetAllManufacturerManager()
        {
            return _manufacturersServiceAccess.GetAllManufacturerManagers().Map<ManufacturerManagerDto, ManufacturerManager>();
        }

        public Manufacturer GetManufacturerById(int manufacturerId)
        {
            return Mapper.Map<ManufacturerDto, Manufacturer>(_manufacturersServiceAccess.GetManufacturerById(manufacturerId));
        }

        public Manufacturer GetManufacturerByCompany(int companyId)
        {
            // A null reply is replaced by an empty DTO, so callers get a blank Manufacturer
            // instead of null when the company has none.
            return Mapper.Map<ManufacturerDto, Manufacturer>(_manufacturersServiceAccess.GetManufacturerByCompany(companyId) ?? new ManufacturerDto());
        }

        public List<ManufacturerPropertyDefinition> GetManufacturerPropertyDefinitions()
        {
            var dtos = _manufacturersServiceAccess.GetManufacturerPropertyDefinitions();
            var propertyDefinitions = dtos.Map<ManufacturerPropertyDefinitionDto, ManufacturerPropertyDefinition>();
            return propertyDefinitions;
        }

        public List<ManufacturerPropertyDefinition> GetManufacturerPropertyDefinitionsForNode(int nodeId)
        {
            var dtos = _manufacturersServiceAccess.GetManufacturerPropertyDefinitionsForNode(nodeId);
            var propertyDefinitions = dtos.Map<ManufacturerPropertyDefinitionDto, ManufacturerPropertyDefinition>();
            return propertyDefinitions;
        }

        public ManufacturerPropertyDefinition SaveManufacturerPropertyDefinition(ManufacturerPropertyDefinition manufacturerPropertyDefinition)
        {
            // Runs on the caller's PropertyName with the application context's Languages before
            // the entity is mapped, so any change it makes is part of what is sent.
            manufacturerPropertyDefinition.PropertyName.FillAllNotSetLanguagesOfTheMultiLanguageString(_applicationContextProvider.Languages);
            var dto = _manufacturersServiceAccess.SaveManufacturerPropertyDefinition(Mapper.Map<ManufacturerPropertyDefinition, ManufacturerPropertyDefinitionDto>(manufacturerPropertyDefinition));
            return Mapper.Map<ManufacturerPropertyDefinitionDto, ManufacturerPropertyDefinition>(dto);
        }

        public void DeleteManufacturerPropertyDefinition(int manufacturerPropertyDefinitionId)
        {
            _manufacturersServiceAccess.DeleteManufacturerPropertyDefinition(manufacturerPropertyDefinitionId);
        }

        public List<ManufacturerProperty> GetManufacturerPropertiesByManufacturer(int manufacturerId)
        {
            var dtos = _manufacturersServiceAccess.GetManufacturerPropertiesByManufacturer(manufacturerId);
            return dtos.Map<ManufacturerPropertyDto, ManufacturerProperty>();
        }

        public byte[] DownloadManufacturersAsXml(string uiLanguage)
        {
            return _manufacturersServiceAccess.DownloadManufacturersAsXml(uiLanguage);
        }

        public List<ManufacturerProperty> SaveManufacturerProperties(List<ManufacturerProperty> manufacturerProperties)
        {
            // The list is mapped as a whole and saved in one call, and the returned DTOs become
            // new entities; the input objects are not updated.
            var dtos = _manufacturersServiceAccess.SaveManufacturerProperties(Mapper.Map<List<ManufacturerProperty>, List<ManufacturerPropertyDto>>(manufacturerProperties));
            return dtos.Map<ManufacturerPropertyDto, ManufacturerProperty>();
        }
    }
}
