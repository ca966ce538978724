/*
 * Declares device administration calls: property definitions, a device import in analyze and
 * import steps, device history, device classes and types with save and delete, device and node
 * relations, predecessor and successor links, and device group items. Several reads come in both
 * blocking and Task-returning forms taking a CancellationToken, among them history, last history
 * entry, classes, types and group items.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Entities.Devices.DevicesImport;

namespace Lanvolia.WcfClient.Business.Interfaces
{
    public interface IDeviceService
    {
        IEnumerable<DevicePropertyDefinitionSetup> GetDevicePropertyDefinitions();
        /// <summary>
        /// Takes the spreadsheet as raw bytes plus settings and returns a DeviceImportResult;
        /// AnalyzeDeviceImportEntries and ImportDevices instead take DeviceImportEntry items with
        /// the same settings type.
        /// </summary>
        DeviceImportResult AnalyzeDeviceImport(byte[] excelData, DeviceImportSettings settings);
        IList<DeviceImportEntryAnalyzationInformation> AnalyzeDeviceImportEntries(IEnumerable<DeviceImportEntry> devices, DeviceImportSettings settings);
        /// <summary>
        /// Returns an int rather than the imported devices.
        /// </summary>
        int ImportDevices(IEnumerable<DeviceImportEntry> devices, DeviceImportSettings settings);
        List<DeviceOrUniversalApprovalHistoryEntry> GetDeviceHistoryByDeviceId(int deviceId);
    	ComposedDevice GetLastDeviceHistoryEntryByDeviceId(int deviceId);
    	List<DeviceClass> GetAllDeviceClasses();
        List<DeviceClass> GetDeviceClassesByManufacturerId(int manufacturerId);
        DeviceClass SaveDeviceClass(DeviceClass deviceClass);
    	List<DeviceType> GetDeviceTypes();
        DeviceType SaveDeviceType(DeviceType deviceType);
    	DeviceRelations GetDeviceRelations(DeviceRelationRequest deviceRelationRequest);
		/// <summary>
		/// Node and the predecessor and successor types carry their namespace because no using
		/// directive here imports those namespaces.
		/// </summary>
		List<WcfClient.Common.Entities.Nodes.Node> GetDeviceNodeRelationsWithData(int deviceId, int onlyBeneathNodeId);
        /// <summary>
        /// Takes both device ids, a bool for creating tasks and a lock reason string, and returns a
        /// Successor.
        /// </summary>
        WcfClient.Common.Entities.Devices.PredecessorAndSuccesor.Successor SetFollowerForDevice(int currentDeviceId, int followerDeviceId, bool createMflTasks, string lockReason);
        void UpdateDeviceSuccessor(WcfClient.Common.Entities.Devices.PredecessorAndSuccesor.Successor device);

        /// <summary>
        /// Takes a whole Device, unlike most members here, which take ids.
        /// </summary>
        List<WcfClient.Common.Entities.Devices.PredecessorAndSuccesor.PredecessorOrSuccessor> GetDevicePredecessorOrSuccessors(Device device);
        void DeleteDeviceClass(DeviceClass deviceClass);
        void DeleteDeviceType(DeviceType deviceType);
        void DeleteDeviceSuccessor(WcfClient.Common.Entities.Devices.PredecessorAndSuccesor.Successor successor);
        void UpdateDevicePredecessor(WcfClient.Common.Entities.Devices.PredecessorAndSuccesor.Predecessor predecessor);
        Task<List<DeviceOrUniversalApprovalHistoryEntry>> GetDeviceHistoryByDeviceIdAsync(int deviceId, CancellationToken cancellationToken);
        IEnumerable<DevicePropertyDefinition> GetDevicePropertyDefinitionsForNode(int nodeId);
        DevicePropertyDefinition SaveDevicePropertyDefinition(DevicePropertyDefinition devicePropertyDefinition);
        void DeleteDevicePropertyDefinition(int devicePropertyDefinitionId);
        Task<List<DeviceGroupItem>> GetDeviceGroupItemsForDeviceGroupAsync(int deviceGroupId, CancellationToken cancellationToken);
        List<DeviceGroupItem> GetDeviceGroupItemsForDeviceGroup(int deviceGroupId);
        Task<ComposedDevice> GetLastDeviceHistoryEntryByDeviceIdAsync(int deviceId, CancellationToken cancellationToken);
        Task<List<DeviceClass>> GetAllDeviceClassesAsync(CancellationToken cancellationToken);
        Task<List<DeviceType>> GetDeviceTypesAsync(CancellationToken cancellationToken);
    }
}
