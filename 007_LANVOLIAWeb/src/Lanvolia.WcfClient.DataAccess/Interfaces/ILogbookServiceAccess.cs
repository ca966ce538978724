/*
 * Declares logbook entries attached to devices or nodes, plus two kinds of permission record:
 * per-entry permissions and per-entity-type default permissions. Adding, saving and loading return
 * DTOs, while deletions and removals return void.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface ILogbookServiceAccess : IServiceAccess
    {
        LogbookEntryDto AddNewLogbookEntryForDevice(int deviceId, LogbookEntryDto dto);
        LogbookEntryDto AddNewLogbookEntryForNode(int nodeId, LogbookEntryDto dto);
        void DeleteLogbookEntry(LogbookEntryDto logbookEntry);
        LogbookEntryResponseDto GetLogbookEntriesForDevice(int deviceId);
        LogbookEntryResponseDto GetLogbookEntriesForNode(int nodeId);
        LogbookEntryDto SaveEntry(LogbookEntryDto dto);
        void RemoveDefaultPermission(LogbookEntityTypeDefaultPermissionDto dto);
        void RemovePermission(LogbookEntryPermissionDto dto);
        LogbookEntityTypeDefaultPermissionResponseDto LoadDefaultPermissions(LogbookEntityTypeDefaultPermissionRequestDto dto);
        LogbookEntityTypeDefaultPermissionDto AddNewDefaultPermission(LogbookEntityTypeDefaultPermissionDto dto);
        LogbookEntryPermissionDto AddNewPermission(LogbookEntryPermissionDto dto);
        /// <summary>
        /// Yields three results per call, the returned users and the two out lists; every
        /// implementation must assign both out parameters before it returns normally.
        /// </summary>
        IList<UserDto> LoadLogbookEntryPermissionsByLogbookEntryId(int logbookEntryId, out IList<LogbookEntryPermissionDto> logbookEntryPermissions, out IList<LogbookEntityTypeDefaultPermissionDto> logbookDefaultPermissions);
        /// <summary>
        /// Takes one LogbookEntryDto for a whole list of device ids and returns nothing, unlike the
        /// single-device add that returns a LogbookEntryDto.
        /// </summary>
        void AddNewLogbookEntriesForDevices(List<int> deviceIds, LogbookEntryDto dto);
        LogbookEntriesResponseDto GetAllLogbookEntriesForCurrentUser();
    }
}
