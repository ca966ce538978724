namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System.Collections.Generic;

    using Lanvolia.WcfClient.Common.Entities.Logbooks;
    using Lanvolia.WcfClient.Common.Entities.Users;
    using Lanvolia.WcfClient.Common.Enums;

    /// <summary>
    /// The i logbook service.
    /// </summary>
    public interface ILogbookService
    {
        /// <summary>
        /// The add new logbook entry for device.
        /// </summary>
        /// <param name="deviceId">
        /// The device id.
        /// </param>
        /// <param name="logbookEntry">
        /// The logbook entry.
        /// </param>
        /// <returns>
        /// The <see cref="LogbookEntryWithNodeOrDevice"/>.
        /// </returns>
        LogbookEntryWithNodeOrDevice AddNewLogbookEntryForDevice(int deviceId, LogbookEntryWithNodeOrDevice logbookEntry);

        /// <summary>
        /// The add new logbook entry for node.
        /// </summary>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        /// <param name="logbookEntry">
        /// The logbook entry.
        /// </param>
        /// <returns>
        /// The <see cref="LogbookEntryWithNodeOrDevice"/>.
        /// </returns>
        LogbookEntryWithNodeOrDevice AddNewLogbookEntryForNode(int nodeId, LogbookEntryWithNodeOrDevice logbookEntry);
        
        /// <summary>
        /// The save logbook entry.
        /// </summary>
        /// <param name="logbookEntry">
        /// The logbook entry.
        /// </param>
        void SaveLogbookEntry(LogbookEntry logbookEntry);

        /// <summary>
        /// The delete logbook entry.
        /// </summary>
        /// <param name="logbookEntry">
        /// The logbook entry.
        /// </param>
        void DeleteLogbookEntry(LogbookEntry logbookEntry);

        /// <summary>
        /// The get logbook entries for node.
        /// </summary>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<LogbookEntryWithNodeOrDevice> GetLogbookEntriesForNode(int nodeId);

        /// <summary>
        /// The get logbook entries for device.
        /// </summary>
        /// <param name="deviceId">
        /// The device id.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<LogbookEntryWithNodeOrDevice> GetLogbookEntriesForDevice(int deviceId);

        /// <summary>
        /// The remove default permission.
        /// </summary>
        /// <param name="permission">
        /// The permission.
        /// </param>
        void RemoveDefaultPermission(LogbookEntityTypeDefaultPermission permission);

        /// <summary>
        /// The remove permission.
        /// </summary>
        /// <param name="permission">
        /// The permission.
        /// </param>
        void RemovePermission(LogbookEntryPermission permission);

        /// <summary>
        /// The load default permissions for node type.
        /// </summary>
        /// <param name="nodeType">
        /// The node type.
        /// </param>
        /// <param name="logbookEntryPermissions">
        /// The logbook entry permissions.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<User> LoadDefaultPermissionsForNodeType(NodeType nodeType, out List<LogbookEntityTypeDefaultPermission> logbookEntryPermissions);

        /// <summary>
        /// The load default permissions for device.
        /// </summary>
        /// <param name="logbookEntryPermissions">
        /// The logbook entry permissions.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<User> LoadDefaultPermissionsForDevice(out List<LogbookEntityTypeDefaultPermission> logbookEntryPermissions);

        /// <summary>
        /// The load logbook entry permissions by logbook entry id.
        /// </summary>
        /// <param name="logbookEntryId">
        /// The logbook entry id.
        /// </param>
        /// <param name="logbookEntryPermissions">
        /// The logbook entry permissions.
        /// </param>
        /// <returns>
        /// The <see cref="IEnumerable"/>.
        /// </returns>
        IEnumerable<User> LoadLogbookEntryPermissionsByLogbookEntryId(int logbookEntryId, out List<LogbookEntryPermission> logbookEntryPermissions);

        /// <summary>
        /// The add new default permission for devices.
        /// </summary>
        /// <param name="userId">
        /// The user id.
        /// </param>
        /// <returns>
        /// The <see cref="LogbookEntityTypeDefaultPermission"/>.
        /// </returns>
        LogbookEntityTypeDefaultPermission AddNewDefaultPermissionForDevices(int userId);

        /// <summary>
        /// The add new default permission for node.
        /// </summary>
        /// <param name="userId">
        /// The user id.
        /// </param>
        /// <param name="nodeType">
        /// The node type.
        /// </param>
        /// <returns>
        /// The <see cref="LogbookEntityTypeDefaultPermission"/>.
        /// </returns>
        LogbookEntityTypeDefaultPermission AddNewDefaultPermissionForNode(int userId, NodeType nodeType);

        /// <summary>
        /// The add new permission.
        /// </summary>
        /// <param name="userId">
        /// The user id.
        /// </param>
        /// <param name="logbookEntryId">
        /// The logbook entry id.
        /// </param>
        /// <returns>
        /// The <see cref="LogbookEntryPermission"/>.
        /// </returns>
        LogbookEntryPermission AddNewPermission(int userId, int logbookEntryId);

        /// <summary>
        /// The add new logbook entries for devices.
        /// </summary>
        /// <param name="deviceIds">
        /// The device ids.
        /// </param>
        /// <param name="logbookEntry">
        /// The logbook entry.
        /// </param>
        void AddNewLogbookEntriesForDevices(List<int> deviceIds, LogbookEntry logbookEntry);

        /// <summary>
        /// The get all logbook entries for current user.
        /// </summary>
        /// <returns>
        /// The <see cref="IEnumerable"/>.
        /// </returns>
        IEnumerable<LogbookEntryWithNodeOrDevice> GetAllLogbookEntriesForCurrentUser();
    }
}
