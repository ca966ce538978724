/*
 * Declares the WCF service contract for manufacturers. Through it, clients read, save and delete
 * manufacturer DTOs and their name mappings. It also covers manufacturer property definitions and
 * per-manufacturer property values, and it returns a manufacturer XML download as a byte array.
 * The contract declares no session settings and no initiating or terminating operations, so it
 * imposes no order of calls.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Faults;

namespace Lanvolia.WcfDto.ServiceContract
{
    [StandardFaults]
    [ServiceContract]
    public interface IWcfManufacturerService : IContract
    {
        /// <summary>
        /// Declaring ManufacturerIsStillInUseFault lets this operation return that typed fault.
        /// Clients catch it as a FaultException of that type; without the attribute, clients could
        /// not catch it as a typed fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ManufacturerIsStillInUseFault))]
        void DeleteManufacturer(ManufacturerDto dto);

        [OperationContract]
        void DeleteManufacturerNameMapping(ManufacturerNameMappingDto manufacturerNameMappingDto);

        /// <summary>
        /// The filter arrives as one request DTO, so new filter fields can be added to that DTO
        /// without changing this operation's signature.
        /// </summary>
        [OperationContract]
        IList<ManufacturerDto> GetFilteredManufacturersByManufacturerPermissionFunctions(ManufacturersByManufacturerPermissionFunctionsRequestDto dto);

        /// <summary>
        /// Takes a list of manufacturer ids and returns all matching mappings in one list, so one
        /// call serves several manufacturers.
        /// </summary>
        [OperationContract]
        IList<ManufacturerNameMappingDto> GetManufacturersNameMappings(IList<int> manufacturerIds);

        [OperationContract]
        IList<ManufacturerDto> GetManufacturers();

        /// <summary>
        /// SaveManufacturer and AddManufacturerNameMapping declare the same two duplicate faults,
        /// listed in opposite order. The order of FaultContract attributes has no effect, so
        /// callers of either operation must be ready for both.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ManufacturerNameAlreadyExistsFault))]
        [FaultContract(typeof(ManufacturerNameMappingAlreadyExistsFault))]
        ManufacturerDto SaveManufacturer(ManufacturerDto dto);

        [OperationContract]
        [FaultContract(typeof(ManufacturerNameMappingAlreadyExistsFault))]
        [FaultContract(typeof(ManufacturerNameAlreadyExistsFault))]
        ManufacturerNameMappingDto AddManufacturerNameMapping(ManufacturerNameMappingDto manufacturerNameMappingDto);
        
        [OperationContract]
        ManufacturerDto GetManufacturerById(int manufacturerId);
        
        [OperationContract]
        ManufacturerDto GetManufacturerByCompany(int companyId);

        [OperationContract]
        IList<ManufacturerManagerDto> GetAllManufacturerManagers();

        [OperationContract]
        IList<ManufacturerPropertyDefinitionDto> GetManufacturerPropertyDefinitions();

        [OperationContract]
        IList<ManufacturerPropertyDefinitionDto> GetManufacturerPropertyDefinitionsForNode(int nodeId);

        [OperationContract]
        ManufacturerPropertyDefinitionDto SaveManufacturerPropertyDefinition(ManufacturerPropertyDefinitionDto manufacturerPropertyDefinition);

        [OperationContract]
        void DeleteManufacturerPropertyDefinition(int manufacturerPropertyDefinitionId);

        [OperationContract]
        IList<ManufacturerPropertyDto> GetManufacturerPropertiesByManufacturer(int manufacturerId);

        /// <summary>
        /// The whole XML payload comes back in a single byte array. It travels as one buffered
        /// message, so its size is bounded by the binding's message size limits.
        /// </summary>
        [OperationContract]
        byte[] DownloadManufacturersAsXml(string uiLanguage);
        
        [OperationContract]
        IList<ManufacturerPropertyDto> SaveManufacturerProperties(IList<ManufacturerPropertyDto> manufacturerPropertyDtos);
    }
}
