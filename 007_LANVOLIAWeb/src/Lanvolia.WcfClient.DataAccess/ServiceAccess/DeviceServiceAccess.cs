/*
 * Serves device calls from two contracts. The cache snapshot comes from the cache service, and
 * everything else, including GetDevicesByIdsForCache, goes to the device service. Most methods
 * forward their arguments and return the answer unchanged. Two do more: SetFollowerForDevice
 * builds its request from loose arguments, and the history lookup copies its result into a List.
 * Several methods map to contract calls with different names, so trace by the contract call, not
 * the method name.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class DeviceServiceAccess : IDeviceServiceAccess
    {
        private readonly IWcfDeviceService _deviceService;
        /// <summary>
        /// Only GetDevicesForCache uses this channel.
        /// </summary>
        private readonly IWcfCacheService _cacheService;

        public DeviceServiceAccess(IWcfDeviceService deviceService, IWcfCacheService cacheService)
        {
            _deviceService = deviceService;
            _cacheService = cacheService;
        }

        public DeviceImportResultDto AnalyzeDeviceImport(byte[] excelData, DeviceImportSettingsDto settings)
        {
            // The raw Excel bytes and the settings go to the server for analysis only. Importing
            // is the separate ImportDevices call.
            return _deviceService.AnalyzeDeviceImport(excelData, settings);
        }

        public IEnumerable<DeviceImportEntryAnalyzationInformationDto> AnalyzeDeviceImportEntries(IList<DeviceImportEntryDto> devices, DeviceImportSettingsDto settings)
        {
            return _deviceService.AnalyzeDeviceImportEntries(devices, settings);
        }

        public void DeleteDeviceClass(DeviceClassDto dto)
        {
            _deviceService.DeleteDeviceClass(dto);
        }

        public void DeleteDeviceSuccessor(DeviceSubstitutionDto device)
        {
            // Deleting a successor maps to the general DeleteDeviceSubstitution, and the DTO is
            // sent unchanged.
            _deviceService.DeleteDeviceSubstitution(device);
        }

        public void DeleteDeviceType(DeviceTypeDto dto)
        {
            _deviceService.DeleteDeviceType(dto);
        }

        public IEnumerable<DeviceClassDto> GetAllDeviceClasses()
        {
            // All classes come from GetDeviceClasses without a filter. The manufacturer-filtered
            // list is the next method.
            return _deviceService.GetDeviceClasses();
        }

        public IEnumerable<DeviceClassDto> GetDeviceClassesByManufacturerId(int manufacturerId)
        {
            return _deviceService.GetDeviceClassesForManufacturer(manufacturerId);
        }

        public List<DeviceHistoryEntryDto> GetDeviceHistoryByDeviceId(int deviceId)
        {
            // ToList copies the server's sequence into a new List. If the server returns null, it
            // throws ArgumentNullException.
            return _deviceService.GetHistoryForDevice(deviceId).ToList();
        }

        public IEnumerable<NodeDto> GetDeviceNodeRelationsWithData(int deviceId, int onlyBeneathNodeId)
        {
            // onlyBeneathNodeId is forwarded unchanged, and the server applies its meaning.
            return _deviceService.GetDeviceNodeRelationsWithData(deviceId, onlyBeneathNodeId);
        }

        public IList<DevicePropertyDefinitionDto> GetDevicePropertyDefinitions()
        {
            return _deviceService.GetDevicePropertyDefinitions();
        }

        public DeviceRelationResponseDto GetDeviceRelations(DeviceRelationRequestDto deviceRelationRequest)
        {
            return _deviceService.GetDeviceRelations(deviceRelationRequest);
        }

        public IEnumerable<DeviceTypeDto> GetDeviceTypes()
        {
            return _deviceService.GetDeviceTypes();
        }

        public DeviceRelationResponseDto GetSuccessorsAndPredecessors(int deviceId)
        {
            return _deviceService.GetSuccessorsAndPredecessors(deviceId);
        }

        public int ImportDevices(IList<DeviceImportEntryDto> devices, DeviceImportSettingsDto settings)
        {
            // Returns the server's int answer for the import unchanged.
            return _deviceService.ImportDevices(devices, settings);
        }

        public DeviceClassDto SaveDeviceClass(DeviceClassDto dto)
        {
            return _deviceService.SaveDeviceClass(dto);
        }

        public DeviceTypeDto SaveDeviceType(DeviceTypeDto dto)
        {
            return _deviceService.SaveDeviceType(dto);
        }

        public DeviceResponseDto SearchForDevices(SearchDto search)
        {
            return _deviceService.SearchForDevices(search);
        }

        public DeviceSubstitutionDto SetFollowerForDevice(int currentDeviceId, int followerDeviceId, bool createMflTasks, string lockReason)
        {
            // Builds the successor request. The device is locked only when lockReason has text,
            // and the reason always goes in as the note. For example, "" gives a lock of false
            // with note "", while "obsolete" gives true with note "obsolete". createMflTasks is
            // copied into AreMflTasksCreated.
            return _deviceService.CreateSuccessorRelation(new SuccessorRelationRequestDto
            {
                CurrentDeviceId = currentDeviceId,
                SuccessorDeviceId = followerDeviceId,
                AreMflTasksCreated = createMflTasks,
                LockCurrentDevice = !string.IsNullOrEmpty(lockReason),
                Note = lockReason
            });
        }

        public DeviceSubstitutionDto UpdateDevicePredecessor(DeviceSubstitutionDto predecessorDevice)
        {
            // Predecessor and successor updates use two different contract calls on the same
            // substitution DTO type.
            return _deviceService.UpdateDeviceSubstitutionAsPredecessor(predecessorDevice);
        }

        public DeviceSubstitutionDto UpdateDeviceSucesor(DeviceSubstitutionDto sucessorDevice)
        {
            return _deviceService.UpdateDeviceSubstitutionAsSuccessor(sucessorDevice);
        }

        public CacheResponseDto GetDevicesForCache(long? cacheId)
        {
            // A null cacheId is sent as null. Any meaning it has is decided on the cache service.
            return _cacheService.GetDevicesForCache(cacheId);
        }

        public DeviceResponseDto GetDevicesByIdsForCache(IList<int> deviceIds)
        {
            return _deviceService.GetDevicesByIdsForCache(deviceIds);
        }

        public IList<DevicePropertyDefinitionDto> GetDevicePropertyDefinitionsForNode(int nodeId)
        {
            return _deviceService.GetDevicePropertyDefinitionsForNode(nodeId);
        }

        public DevicePropertyDefinitionDto SaveDevicePropertyDefinition(DevicePropertyDefinitionDto dto)
        {
            return _deviceService.SaveDevicePropertyDefinition(dto);
        }

        public void DeleteDevicePropertyDefinition(int devicePropertyDefinitionId)
        {
            _deviceService.DeleteDevicePropertyDefinition(devicePropertyDefinitionId);
        }

        public IList<DeviceGroupItemDto> GetDeviceGroupItemsForDeviceGroup(int deviceGroupId)
        {
            // The group id is the only argument passed to GetDeviceGroupItemsForDevice.
            return _deviceService.GetDeviceGroupItemsForDevice(deviceGroupId);
        }
    }
}
