/*
 * Forwards logbook operations to the injected WCF logbook service. These cover creating entries
 * for one device, several devices or a node; reading, updating and deleting entries; and managing
 * per-entry and default permissions. Most methods are one call whose wrapper name differs from the
 * service's: AddNew maps to Create or Save, SaveEntry to UpdateLogbookEntry, and Remove to Delete.
 * The permissions loader is the one method that reshapes data, splitting a single service response
 * into a return value and two out parameters.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class LogbookServiceAccess : ILogbookServiceAccess
    {
        private readonly IWcfLogbookService _logbookService;

        public LogbookServiceAccess(IWcfLogbookService logbookService)
        {
            _logbookService = logbookService;
        }

        public LogbookEntryDto AddNewLogbookEntryForDevice(int deviceId, LogbookEntryDto dto)
        {
            return _logbookService.CreateLogbookEntryForDevice(deviceId, dto);
        }

        public LogbookEntryDto AddNewLogbookEntryForNode(int nodeId, LogbookEntryDto dto)
        {
            return _logbookService.CreateLogbookEntryForNode(nodeId, dto);
        }

        public void DeleteLogbookEntry(LogbookEntryDto logbookEntry)
        {
            _logbookService.DeleteLogbookEntry(logbookEntry);
        }

        public LogbookEntryResponseDto GetLogbookEntriesForDevice(int deviceId)
        {
            return _logbookService.GetAllLogbookEntriesByDeviceId(deviceId);
        }

        public LogbookEntryResponseDto GetLogbookEntriesForNode(int nodeId)
        {
            return _logbookService.GetAllLogbookEntriesByNodeId(nodeId);
        }

        public LogbookEntryDto SaveEntry(LogbookEntryDto dto)
        {
            // Saving an existing entry goes to the service's update operation; new entries go
            // through the AddNew methods instead.
            return _logbookService.UpdateLogbookEntry(dto);
        }

        public void RemoveDefaultPermission(LogbookEntityTypeDefaultPermissionDto dto)
        {
            _logbookService.DeleteLogbookEntityTypeDefaultPermission(dto);
        }

        public void RemovePermission(LogbookEntryPermissionDto dto)
        {
            _logbookService.DeleteLogbookEntryPermission(dto);
        }

        public LogbookEntityTypeDefaultPermissionResponseDto LoadDefaultPermissions(LogbookEntityTypeDefaultPermissionRequestDto dto)
        {
            return _logbookService.GetAllLogbookDefaultPermissionsByEntityTypeAndNodeType(dto);
        }

        public LogbookEntityTypeDefaultPermissionDto AddNewDefaultPermission(LogbookEntityTypeDefaultPermissionDto dto)
        {
            return _logbookService.SaveLogbookEntityTypeDefaultPermission(dto);
        }

        public LogbookEntryPermissionDto AddNewPermission(LogbookEntryPermissionDto dto)
        {
            return _logbookService.SaveLogbookEntryPermissionForLogbookEntry(dto);
        }

        public IList<UserDto> LoadLogbookEntryPermissionsByLogbookEntryId(int logbookEntryId, out IList<LogbookEntryPermissionDto> logbookEntryPermissions, out IList<LogbookEntityTypeDefaultPermissionDto> logbookDefaultPermissions)
        {
            // One round trip fetches users, entry permissions and default permissions together,
            // and the three lists are then unpacked so callers need no response type. A null
            // response would throw a NullReferenceException on the next line.
            var response = _logbookService.GetLogbookEntryPermissionsByLogbookEntryId(logbookEntryId);
            logbookEntryPermissions = response.LogbookEntryPermissions;
            logbookDefaultPermissions = response.LogbookDefaultPermissions;
            return response.Users;
        }

        public void AddNewLogbookEntriesForDevices(List<int> deviceIds, LogbookEntryDto dto)
        {
            // All device ids are sent with the single entry DTO in one call. Nothing is returned,
            // so callers get no created entries back.
            _logbookService.CreateLogbookEntriesForDevices(deviceIds, dto);
        }

        public LogbookEntriesResponseDto GetAllLogbookEntriesForCurrentUser()
        {
            return _logbookService.GetAllLogbookEntriesForCurrentUser();
        }
    }
}
