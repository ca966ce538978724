/*
 * Declares the device operations a client calls through one contract: import analysis and import,
 * device classes, types and property definitions, successor and predecessor links, search, history
 * and cache loading. It extends IServiceAccess, so every implementer also carries that contract's
 * members. Collection results mix IEnumerable, IList and List, so only the list-typed ones promise
 * indexing and a known count.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IDeviceServiceAccess : IServiceAccess
    {
        /// <summary>
        /// Takes the file content as one whole byte array, so the caller must hold all of it in
        /// memory before the call.
        /// </summary>
        DeviceImportResultDto AnalyzeDeviceImport(byte[] excelData, DeviceImportSettingsDto settings);
        IEnumerable<DeviceImportEntryAnalyzationInformationDto> AnalyzeDeviceImportEntries(IList<DeviceImportEntryDto> devices, DeviceImportSettingsDto settings);
        void DeleteDeviceClass(DeviceClassDto dto);
        void DeleteDeviceSuccessor(DeviceSubstitutionDto device);
        void DeleteDeviceType(DeviceTypeDto dto);
        IEnumerable<DeviceClassDto> GetAllDeviceClasses();
        IEnumerable<DeviceClassDto> GetDeviceClassesByManufacturerId(int manufacturerId);
        List<DeviceHistoryEntryDto> GetDeviceHistoryByDeviceId(int deviceId);
        /// <summary>
        /// Takes two ints, deviceId then onlyBeneathNodeId; swapping them still compiles, so
        /// callers must keep this order themselves.
        /// </summary>
        IEnumerable<NodeDto> GetDeviceNodeRelationsWithData(int deviceId, int onlyBeneathNodeId);
        IList<DevicePropertyDefinitionDto> GetDevicePropertyDefinitions();
        DeviceRelationResponseDto GetDeviceRelations(DeviceRelationRequestDto deviceRelationRequest);
        IEnumerable<DeviceTypeDto> GetDeviceTypes();
        DeviceRelationResponseDto GetSuccessorsAndPredecessors(int deviceId);
        /// <summary>
        /// Returns a bare int rather than a DTO, and the signature puts no meaning on it beyond its
        /// type.
        /// </summary>
        int ImportDevices(IList<DeviceImportEntryDto> devices, DeviceImportSettingsDto settings);
        DeviceClassDto SaveDeviceClass(DeviceClassDto dto);
        DeviceTypeDto SaveDeviceType(DeviceTypeDto dto);
        DeviceResponseDto SearchForDevices(SearchDto search);
        DeviceSubstitutionDto SetFollowerForDevice(int currentDeviceId, int followerDeviceId, bool createMflTasks, string lockReason);
        DeviceSubstitutionDto UpdateDevicePredecessor(DeviceSubstitutionDto predecessorDevice);
        DeviceSubstitutionDto UpdateDeviceSucesor(DeviceSubstitutionDto sucessorDevice);
        /// <summary>
        /// cacheId is nullable, so null is a legal argument by type; how null is treated is left to
        /// the implementer.
        /// </summary>
        CacheResponseDto GetDevicesForCache(long? cacheId);
        DeviceResponseDto GetDevicesByIdsForCache(IList<int> deviceIds);
        IList<DevicePropertyDefinitionDto> GetDevicePropertyDefinitionsForNode(int nodeId);
        DevicePropertyDefinitionDto SaveDevicePropertyDefinition(DevicePropertyDefinitionDto dto);
        void DeleteDevicePropertyDefinition(int devicePropertyDefinitionId);
        IList<DeviceGroupItemDto> GetDeviceGroupItemsForDeviceGroup(int deviceGroupId);
    }
}
