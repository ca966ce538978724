/*
 * Wraps a remote device service for the client. Most methods map business entities to DTOs with
 * AutoMapper, call IDeviceServiceAccess, and map the reply back, so this class adds little logic
 * of its own beyond reshaping data. The Async variants run the matching synchronous method on the
 * thread pool. GetDeviceGroupItemsForDeviceGroup is the only method that uses the device cache,
 * replacing server-sent devices with cached ones before mapping. SaveDevicePropertyDefinition
 * fills missing translations from the application languages before it sends anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Lanvolia.WcfClient.Business.Caching;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Entities.Devices.DevicesImport;
using Lanvolia.WcfClient.Common.Entities.Devices.PredecessorAndSuccesor;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Evlevel.Common.Extensions;
using HistoryEntry = Lanvolia.WcfClient.Common.Entities.Devices.DeviceOrUniversalApprovalHistoryEntry;
using Device = Lanvolia.WcfClient.Common.Entities.Devices.Device;

namespace Lanvolia.WcfClient.Business.Services
{
    /// <summary>
    /// Holds no mutable state beyond the three injected collaborators, so one instance can serve
    /// many calls.
    /// </summary>
    public class DeviceService : ServiceBase, IDeviceService
    {
        /// <summary>
        /// Used only to swap devices inside group items for their cached or lazily loaded versions.
        /// </summary>
        private readonly ICacheAndLazyLoadDevices _cacheAndLazyLoadDevices;
        private readonly IDeviceServiceAccess _deviceServiceAccess;
        /// <summary>
        /// Supplies the language list used to complete multi-language property names before saving.
        /// </summary>
        private readonly IApplicationContextProvider _applicationContextProvider;

        public DeviceService(
            ICacheAndLazyLoadDevices cacheAndLazyLoadDevices, 
            IDeviceServiceAccess deviceServiceAccess, 
            IApplicationContextProvider applicationContextProvider) 
        {
            _cacheAndLazyLoadDevices = cacheAndLazyLoadDevices;
            _deviceServiceAccess = deviceServiceAccess;
            _applicationContextProvider = applicationContextProvider;
        }

        public DeviceImportResult AnalyzeDeviceImport(byte[] excelData, DeviceImportSettings settings) 
        {
            var deviceImportSettingsDto = Mapper.Map<DeviceImportSettings, DeviceImportSettingsDto>(settings);
            // The Excel bytes go to the access layer unchanged; only the settings and the returned
            // analysis pass through mapping.
            return Mapper.Map<DeviceImportResultDto, DeviceImportResult>(_deviceServiceAccess.AnalyzeDeviceImport(excelData, deviceImportSettingsDto));
        }

        public IList<DeviceImportEntryAnalyzationInformation> AnalyzeDeviceImportEntries(IEnumerable<DeviceImportEntry> devices, DeviceImportSettings settings) 
        {
            var deviceImportEntryDtos = devices.Map<DeviceImportEntry, DeviceImportEntryDto>();
            var deviceImportSettingsDto = Mapper.Map<DeviceImportSettings, DeviceImportSettingsDto>(settings);
            // The entries are analyzed, not imported; ImportDevices sends the same two inputs to
            // commit them.
            var result = _deviceServiceAccess.AnalyzeDeviceImportEntries(
                deviceImportEntryDtos, deviceImportSettingsDto);
            return result.Map<DeviceImportEntryAnalyzationInformationDto, DeviceImportEntryAnalyzationInformation>();
        }

        public void DeleteDeviceClass(DeviceClass deviceClass) 
        {
            var deviceClassDto = Mapper.Map<DeviceClass, DeviceClassDto>(deviceClass);
            // Deletes return nothing, so the caller gets no confirmation object; any failure can
            // only surface from the access call itself.
            _deviceServiceAccess.DeleteDeviceClass(deviceClassDto);
        }

        public void DeleteDeviceSuccessor(Successor successor)
        {
            // A Successor maps to the same DeviceSubstitutionDto type that predecessors use, so
            // one DTO shape serves both sides of a substitution.
            var deviceSubstitution = Mapper.Map<Successor, DeviceSubstitutionDto>(successor);
            _deviceServiceAccess.DeleteDeviceSuccessor(deviceSubstitution);
        }

        public void DeleteDeviceType(DeviceType deviceType)
        {
            var deviceTypeDto = Mapper.Map<DeviceType, DeviceTypeDto>(deviceType);
            _deviceServiceAccess.DeleteDeviceType(deviceTypeDto);
        }

        public List<DeviceClass> GetAllDeviceClasses() 
        {
            return _deviceServiceAccess.GetAllDeviceClasses().Map<DeviceClassDto, DeviceClass>().ToList();
        }

        public List<DeviceClass> GetDeviceClassesByManufacturerId(int manufacturerId) 
        {
            return _deviceServiceAccess.GetDeviceClassesByManufacturerId(manufacturerId).Map<DeviceClassDto, DeviceClass>();
        }

        public List<HistoryEntry> GetDeviceHistoryByDeviceId(int deviceId) 
        {
            return _deviceServiceAccess.GetDeviceHistoryByDeviceId(deviceId).Map<DeviceHistoryEntryDto, HistoryEntry>();
        }

        public async Task<List<HistoryEntry>> GetDeviceHistoryByDeviceIdAsync(int deviceId, CancellationToken cancellationToken)
        {
            // The token is checked only before the delegate starts; once
            // GetDeviceHistoryByDeviceId is running, cancelling does not interrupt the remote
            // call.
            return await Task.Run(() =>
            {
                return GetDeviceHistoryByDeviceId(deviceId);
            }, cancellationToken);
        }

        public List<Common.Entities.Nodes.Node> GetDeviceNodeRelationsWithData(int deviceId, int onlyBeneathNodeId)
        {
            return _deviceServiceAccess.GetDeviceNodeRelationsWithData(deviceId, onlyBeneathNodeId).Map<NodeDto, Common.Entities.Nodes.Node>();
        }

        public List<PredecessorOrSuccessor> GetDevicePredecessorOrSuccessors(Device device)
        {
            var predecessorsOrSuccessors = new List<PredecessorOrSuccessor>();

            // An unsaved device (no Id) yields an empty list, so the result does not even contain
            // the device itself.
            if(device.Id == null) return predecessorsOrSuccessors;

            // Builds a chain in order: predecessors, then the device itself, then successors. For
            // example, two predecessors and one successor give four items with the current device
            // at index 2.
            var currentDevice = new PredecessorOrSuccessor { Device = device };
            var predecessorsOrSuccessorsDto = _deviceServiceAccess.GetSuccessorsAndPredecessors(device.Id.Value);
            predecessorsOrSuccessors.AddRange(Mapper.Map<IList<DeviceSubstitutionDto>, List<Predecessor>>(predecessorsOrSuccessorsDto.Predecessors));
            predecessorsOrSuccessors.Add(currentDevice);
            predecessorsOrSuccessors.AddRange(Mapper.Map<IList<DeviceSubstitutionDto>, List<Successor>>(predecessorsOrSuccessorsDto.Successors));
            return predecessorsOrSuccessors;
        }

        public IEnumerable<DevicePropertyDefinitionSetup> GetDevicePropertyDefinitions()
        {
            return _deviceServiceAccess.GetDevicePropertyDefinitions().Map<DevicePropertyDefinitionDto, DevicePropertyDefinitionSetup>();
        }

        public IEnumerable<DevicePropertyDefinition> GetDevicePropertyDefinitionsForNode(int nodeId)
        {
            return _deviceServiceAccess.GetDevicePropertyDefinitionsForNode(nodeId).Map<DevicePropertyDefinitionDto, DevicePropertyDefinition>();
        }

        public DeviceRelations GetDeviceRelations(DeviceRelationRequest deviceRelationRequest)
        {
            // Each relation collection from the reply is appended into the matching list of a
            // fresh DeviceRelations. The DTO's ComparableGroupsWithComparables ends up in
            // Compareables.
            var relations = _deviceServiceAccess.GetDeviceRelations(Mapper.Map<DeviceRelationRequest, DeviceRelationRequestDto>(deviceRelationRequest));
            var relationEntities = new DeviceRelations();
            relationEntities.Predecessors.AddRange(Mapper.Map<IList<DeviceSubstitutionDto>, List<Predecessor>>(relations.Predecessors));
            relationEntities.ApprovedInMfls.AddRange(Mapper.Map<IList<NodeDto>, List<Common.Entities.Nodes.Node>>(relations.ApprovedInMfls));
            relationEntities.Successors.AddRange(Mapper.Map<IList<DeviceSubstitutionDto>, List<Successor>>(relations.Successors));
            relationEntities.ApprovedInProjects.AddRange(Mapper.Map<IList<NodeDto>, List<Common.Entities.Nodes.Node>>(relations.ApprovedInProjects));
            relationEntities.PartsLists.AddRange(Mapper.Map<IList<PartsListDto>, List<Common.Entities.PartsLists.PartsList>>(relations.PartsLists));
            relationEntities.Compareables.AddRange(Mapper.Map<IList<DeviceComparableGroupWithComparablesDto>, List<DeviceComparableGroupWithComparables>>(relations.ComparableGroupsWithComparables));
            relationEntities.DeviceGroups.AddRange(Mapper.Map<IList<DeviceDto>, List<ComposedDevice>>(relations.DeviceGroups));
            relationEntities.LinkedInChapters.AddRange(Mapper.Map<IList<NodeDto>,List<Common.Entities.Nodes.Node>>(relations.LinkedInChapters));
            return relationEntities;
        }

        public List<DeviceType> GetDeviceTypes() 
        {        
            return _deviceServiceAccess.GetDeviceTypes().Map<DeviceTypeDto, DeviceType>().ToList();
        }

        public ComposedDevice GetLastDeviceHistoryEntryByDeviceId(int deviceId)
        {
            // A null history is treated as empty, so a device with no history returns null instead
            // of throwing. Otherwise the last entry in the returned order is used.
            var entryDto = _deviceServiceAccess.GetDeviceHistoryByDeviceId(deviceId).EmptyListIfNull().LastOrDefault();
            // Returns null when there is no entry or the entry carries no device snapshot.
            var device = entryDto?.Device == null ? null : Mapper.Map<DeviceDto, ComposedDevice>(entryDto.Device);
            // The historic snapshot's status is always reset to Undefined, whatever status the
            // stored DTO had.
            if (device != null) device.DeviceStatus = DeviceStatus.Undefined;
            return device;
        }

        public Task<ComposedDevice> GetLastDeviceHistoryEntryByDeviceIdAsync(int deviceId, CancellationToken cancellationToken)
        {
            // Same pattern as the other Async wrappers: the token can prevent the work from
            // starting but does not stop it midway.
            return Task.Run(() =>
            {
                return GetLastDeviceHistoryEntryByDeviceId(deviceId);
            }, cancellationToken);
        }

        public Task<List<DeviceClass>> GetAllDeviceClassesAsync(CancellationToken cancellationToken)
        {
            return Task.Run(() =>
            {
                return GetAllDeviceClasses();
            }, cancellationToken);
        }

        public Task<List<DeviceType>> GetDeviceTypesAsync(CancellationToken cancellationToken)
        {
            return Task.Run(() =>
            {
                return GetDeviceTypes();
            }, cancellationToken);
        }

        public int ImportDevices(IEnumerable<DeviceImportEntry> devices, DeviceImportSettings settings) 
        {
            var deviceImportEntryDtos = devices.Map<DeviceImportEntry, DeviceImportEntryDto>();
            var deviceImportSettingsDto = Mapper.Map<DeviceImportSettings, DeviceImportSettingsDto>(settings);
            // The integer from the access layer is returned unchanged.
            return _deviceServiceAccess.ImportDevices(deviceImportEntryDtos, deviceImportSettingsDto);
        }

        public DeviceClass SaveDeviceClass(DeviceClass deviceClass) 
        {
            // Returns a new entity mapped from the server's reply, not the instance passed in.
            // Callers should use the return value to see any values the server assigned.
            return Mapper.Map<DeviceClassDto, DeviceClass>(_deviceServiceAccess.SaveDeviceClass(Mapper.Map<DeviceClass, DeviceClassDto>(deviceClass)));
        }

        public DeviceType SaveDeviceType(DeviceType deviceType) 
        {
            return Mapper.Map<DeviceTypeDto, DeviceType>(_deviceServiceAccess.SaveDeviceType(Mapper.Map<DeviceType, DeviceTypeDto>(deviceType)));
        }

        public Successor SetFollowerForDevice(int currentDeviceId, int followerDeviceId, bool createMflTasks, string lockReason)
        {
            // The server creates the substitution from the two device ids. createMflTasks and
            // lockReason are passed through without checks here.
            return Mapper.Map<DeviceSubstitutionDto, Successor>(_deviceServiceAccess.SetFollowerForDevice(currentDeviceId, followerDeviceId, createMflTasks, lockReason));
        }        

        public void UpdateDevicePredecessor(Predecessor predecessor)
        {
            var deviceSubstitutionDto = Mapper.Map<Predecessor, DeviceSubstitutionDto>(predecessor);
            deviceSubstitutionDto = _deviceServiceAccess.UpdateDevicePredecessor(deviceSubstitutionDto);
            // Maps the server's reply onto the caller's existing Predecessor instance, so the
            // update shows up in place even though the method returns void.
            Mapper.Map(deviceSubstitutionDto,predecessor);
        }

        public void UpdateDeviceSuccessor(Successor device)
        {
            var deviceSubstitutionDto = Mapper.Map<Successor, DeviceSubstitutionDto>(device);
            // Like UpdateDevicePredecessor, the reply is copied back into the passed Successor
            // object rather than returned.
            deviceSubstitutionDto = _deviceServiceAccess.UpdateDeviceSucesor(deviceSubstitutionDto);
            Mapper.Map(deviceSubstitutionDto, device);
        }

        public DevicePropertyDefinition SaveDevicePropertyDefinition(DevicePropertyDefinition devicePropertyDefinition)
        {
            // Mutates the caller's definition by filling unset languages of PropertyName. This
            // must run before the mapping so the DTO sent to the server carries the completed
            // names.
            devicePropertyDefinition.PropertyName.FillAllNotSetLanguagesOfTheMultiLanguageString(_applicationContextProvider.Languages);
            return Mapper.Map<DevicePropertyDefinitionDto, DevicePropertyDefinition>(
                _deviceServiceAccess.SaveDevicePropertyDefinition(Mapper.Map<DevicePropertyDefinition, DevicePropertyDefinitionDto>(devicePropertyDefinition)));
        }

        public async Task<List<DeviceGroupItem>> GetDeviceGroupItemsForDeviceGroupAsync(int deviceGroupId, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                // Runs the synchronous group lookup on the thread pool; the cache access inside it
                // therefore also happens off the calling thread.
                return GetDeviceGroupItemsForDeviceGroup(deviceGroupId);
            }, cancellationToken);
        }

        public void DeleteDevicePropertyDefinition(int devicePropertyDefinitionId)
        {
            _deviceServiceAccess.DeleteDevicePropertyDefinition(devicePropertyDefinitionId);
        }

        public List<DeviceGroupItem> GetDeviceGroupItemsForDeviceGroup(int deviceGroupId)
        {
            // ToList materializes the items once, so the Device replacements made below stay on
            // the same objects that are mapped at the end.
            var deviceGroupItemResult = _deviceServiceAccess.GetDeviceGroupItemsForDeviceGroup(deviceGroupId).ToList();
            // Only items whose nested device has an Id are replaced; devices without an Id keep
            // the data the server sent.
            deviceGroupItemResult.Where(x => x.Device.Device.Id.HasValue).ForEach(x =>
            {
                // Wraps the single device in a list for the cache and takes the first result. If
                // the cache returns nothing, the item's Device becomes null.
                x.Device = _cacheAndLazyLoadDevices.Devices(x.Device.AsList()).FirstOrDefault();
            });
            // Maps the enriched DTO list, so cached device data rather than the raw server copy
            // reaches the business entities.
            return Mapper.Map<List<DeviceGroupItemDto>, List<DeviceGroupItem>>(deviceGroupItemResult);
        }
    }
}
