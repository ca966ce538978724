namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System.Collections.Generic;

    using Lanvolia.WcfClient.Common.Entities.Manufacturers;
    using Lanvolia.WcfClient.Common.Enums;

    /// <summary>
    /// The i manufacturer service.
    /// </summary>
    public interface IManufacturerService
    {
        /// <summary>
        /// The get all manufacturers from cache.
        /// </summary>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<Manufacturer> GetAllManufacturersFromCache();

        /// <summary>
        /// The get manufacturers from cache.
        /// </summary>
        /// <param name="manufacturerIds">
        /// The manufacturer ids.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<Manufacturer> GetManufacturersFromCache(List<int> manufacturerIds);

        /// <summary>
        /// The save manufacturer.
        /// </summary>
        /// <param name="manufacturer">
        /// The manufacturer.
        /// </param>
        void SaveManufacturer(Manufacturer manufacturer);

        /// <summary>
        /// The delete manufacturer.
        /// </summary>
        /// <param name="manufacturer">
        /// The manufacturer.
        /// </param>
        void DeleteManufacturer(Manufacturer manufacturer);

        /// <summary>
        /// The get variants for manufacturers.
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<ManufacturerNameMapping> GetVariantsForManufacturers(int? manufacturerId);

        /// <summary>
        /// The get variants for manufacturers.
        /// </summary>
        /// <param name="manufacturerIds">
        /// The manufacturer ids.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<ManufacturerNameMapping> GetVariantsForManufacturers(List<int> manufacturerIds);

        /// <summary>
        /// The add manufacturer variant.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <returns>
        /// The <see cref="ManufacturerNameMapping"/>.
        /// </returns>
        ManufacturerNameMapping AddManufacturerVariant(ManufacturerNameMapping item);

        /// <summary>
        /// The delete manufacturer variant.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        void DeleteManufacturerVariant(ManufacturerNameMapping item);

        /// <summary>
        /// The get manufacturers by ranking.
        /// </summary>
        /// <param name="ranking">
        /// The ranking.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<Manufacturer> GetManufacturersByRanking(IEnumerable<ManufacturerRanking> ranking);

        /// <summary>
        /// The get all manufacturer manager.
        /// </summary>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<ManufacturerManager> GetAllManufacturerManager();

        /// <summary>
        /// The get manufacturer by id.
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <returns>
        /// The <see cref="Manufacturer"/>.
        /// </returns>
        Manufacturer GetManufacturerById(int manufacturerId);

        /// <summary>
        /// The get manufacturer by company.
        /// </summary>
        /// <param name="companyId">
        /// The company id.
        /// </param>
        /// <returns>
        /// The <see cref="Manufacturer"/>.
        /// </returns>
        Manufacturer GetManufacturerByCompany(int companyId);


        /// <summary>
        /// The get manufacturer property definitions.
        /// </summary>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<ManufacturerPropertyDefinition> GetManufacturerPropertyDefinitions();

        /// <summary>
        /// The get manufacturer property definitions for node.
        /// </summary>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<ManufacturerPropertyDefinition> GetManufacturerPropertyDefinitionsForNode(int nodeId);

        /// <summary>
        /// The save manufacturer property definition.
        /// </summary>
        /// <param name="manufacturerPropertyDefinition">
        /// The manufacturer property definition.
        /// </param>
        /// <returns>
        /// The <see cref="ManufacturerPropertyDefinition"/>.
        /// </returns>
        ManufacturerPropertyDefinition SaveManufacturerPropertyDefinition(ManufacturerPropertyDefinition manufacturerPropertyDefinition);

        /// <summary>
        /// The delete manufacturer property definition.
        /// </summary>
        /// <param name="manufacturerPropertyDefinitionId">
        /// The manufacturer property definition id.
        /// </param>
        void DeleteManufacturerPropertyDefinition(int manufacturerPropertyDefinitionId);


        /// <summary>
        /// The save manufacturer properties.
        /// </summary>
        /// <param name="manufacturerPropertyDtos">
        /// The manufacturer property dtos.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<ManufacturerProperty> SaveManufacturerProperties(List<ManufacturerProperty> manufacturerPropertyDtos);

        /// <summary>
        /// The get manufacturer properties by manufacturer.
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<ManufacturerProperty> GetManufacturerPropertiesByManufacturer(int manufacturerId);

        /// <summary>
        /// The download manufacturers as xml.
        /// </summary>
        /// <param name="uiLanguage">
        /// The ui language.
        /// </param>
        /// <returns>
        /// The <see cref="byte[]"/>.
        /// </returns>
        byte[] DownloadManufacturersAsXml(string uiLanguage);
    }
}
