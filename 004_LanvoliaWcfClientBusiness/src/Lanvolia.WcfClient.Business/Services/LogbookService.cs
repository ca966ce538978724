/*
 * Translates logbook operations between client entities and WCF DTOs. Each public method maps its
 * input with the static AutoMapper Mapper, calls the injected logbook service access and maps the
 * reply back. The add-for-device, add-for-node and save calls write the server's returned DTO back
 * onto the caller's own entry object. Entry lists for a device or node go through a helper that
 * also attaches each entry's creating user from the users in the same response. Both
 * default-permission loads share one helper that builds a request, lets a callback fill in its
 * filter, and returns users plus permissions.
 */
using AutoMapper;

using Lanvolia.Common.Validation.Interfaces;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Logbooks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanvolia.WcfClient.Business.Services
{
    public class LogbookService : ServiceBase, ILogbookService
    {
        /// <summary>
        /// Remote calls for logbook data; every public method ends up going through it.
        /// </summary>
        private readonly ILogbookServiceAccess _logbookServiceAccess;
        /// <summary>
        /// Used only by the two AddNewDefaultPermission methods, on the DTO they build, before it
        /// is sent.
        /// </summary>
        private readonly ILogbookEntityTypeDefaultPermissionValidator _logbookEntityTypeDefaultPermissionValidator;

        public LogbookService(ILogbookServiceAccess nodeServiceAccess, ILogbookEntityTypeDefaultPermissionValidator logbookEntityTypeDefaultPermissionValidator)
        {
            _logbookServiceAccess = nodeServiceAccess;
            _logbookEntityTypeDefaultPermissionValidator = logbookEntityTypeDefaultPermissionValidator;
        }

        public LogbookEntryWithNodeOrDevice AddNewLogbookEntryForDevice(int deviceId, LogbookEntryWithNodeOrDevice logbookEntry)
        {
            var dto = Mapper.Map<LogbookEntry, LogbookEntryDto>(logbookEntry);
            dto = _logbookServiceAccess.AddNewLogbookEntryForDevice(deviceId, dto);
            // This overload writes the returned DTO onto the passed logbookEntry and returns that
            // same instance, so the caller's object and the result are one object carrying any
            // server-assigned values.
            return Mapper.Map<LogbookEntryDto, LogbookEntryWithNodeOrDevice>(dto, logbookEntry);
        }

        public void AddNewLogbookEntriesForDevices(List<int> deviceIds, LogbookEntry logbookEntry)
        {
            var dto = Mapper.Map<LogbookEntry, LogbookEntryDto>(logbookEntry);
            // One DTO built from a single entry is sent together with all ids in deviceIds;
            // nothing is returned or written back.
            _logbookServiceAccess.AddNewLogbookEntriesForDevices(deviceIds, dto);
        }

        public LogbookEntryWithNodeOrDevice AddNewLogbookEntryForNode(int nodeId, LogbookEntryWithNodeOrDevice logbookEntry)
        {
            var dto = Mapper.Map<LogbookEntry, LogbookEntryDto>(logbookEntry);
            dto = _logbookServiceAccess.AddNewLogbookEntryForNode(nodeId, dto);
            // As for devices, the returned object is the caller's logbookEntry, updated from the
            // server reply.
            return Mapper.Map<LogbookEntryDto, LogbookEntryWithNodeOrDevice>(dto, logbookEntry);
        }

        public void DeleteLogbookEntry(LogbookEntry logbookEntry)
        {
            _logbookServiceAccess.DeleteLogbookEntry(Mapper.Map<LogbookEntry, LogbookEntryDto>(logbookEntry));
        }

        public List<LogbookEntryWithNodeOrDevice> GetLogbookEntriesForDevice(int deviceId)
        {
            return AttachUserNamesToLogbookEntries(_logbookServiceAccess.GetLogbookEntriesForDevice(deviceId));
        }

        public List<LogbookEntryWithNodeOrDevice> GetLogbookEntriesForNode(int nodeId)
        {
            return AttachUserNamesToLogbookEntries(_logbookServiceAccess.GetLogbookEntriesForNode(nodeId));
        }

        public void SaveLogbookEntry(LogbookEntry logbookEntry)
        {
            var dto = Mapper.Map<LogbookEntry, LogbookEntryDto>(logbookEntry);
            dto = _logbookServiceAccess.SaveEntry(dto);
            // Unlike the add methods, the reply is copied onto logbookEntry in place and nothing
            // is returned.
            Mapper.Map(dto, logbookEntry);
        }

        public void RemoveDefaultPermission(LogbookEntityTypeDefaultPermission permission)
        {
            var dto = Mapper.Map<LogbookEntityTypeDefaultPermission, LogbookEntityTypeDefaultPermissionDto>(permission);
            _logbookServiceAccess.RemoveDefaultPermission(dto);
        }

        public void RemovePermission(LogbookEntryPermission permission)
        {
            var dto = Mapper.Map<LogbookEntryPermission, LogbookEntryPermissionDto>(permission);
            _logbookServiceAccess.RemovePermission(dto);
        }

        public List<User> LoadDefaultPermissionsForDevice(out List<LogbookEntityTypeDefaultPermission> logbookEntryPermissions)
        {
            // Device defaults are requested by setting only EntityType, leaving NodeType at the
            // request's default.
            return LoadDefaultPermissions(out logbookEntryPermissions, a =>
            {
                a.EntityType = EntityTypeEnum.Device;
            });
        }

        public List<User> LoadDefaultPermissionsForNodeType(NodeType nodeType, out List<LogbookEntityTypeDefaultPermission> logbookEntryPermissions)
        {
            return LoadDefaultPermissions(out logbookEntryPermissions, a =>
            {
                a.EntityType = EntityTypeEnum.Node;
                // Node defaults are also filtered by node type, mapped from the client enum to the
                // DTO enum.
                a.NodeType = Mapper.Map<NodeType, NodeTypeEnum>(nodeType);
            });
        }

        public IEnumerable<User> LoadLogbookEntryPermissionsByLogbookEntryId(int logbookEntryId, out List<LogbookEntryPermission> logbookEntryPermissions)
        {
            IList<LogbookEntityTypeDefaultPermissionDto> defaultPermissions;
            IList<LogbookEntryPermissionDto> entryPermissions;
            // The access call returns the users and fills the permission lists through out
            // parameters; the users and the entry permissions are mapped for the caller.
            var users = _logbookServiceAccess.LoadLogbookEntryPermissionsByLogbookEntryId(logbookEntryId, out entryPermissions, out defaultPermissions);

            logbookEntryPermissions = new List<LogbookEntryPermission>(Mapper.Map<IList<LogbookEntryPermissionDto>, List<LogbookEntryPermission>>(entryPermissions));
            return Mapper.Map<IList<UserDto>, List<User>>(users);
        }

        public LogbookEntityTypeDefaultPermission AddNewDefaultPermissionForDevices(int userId)
        {
            // Device defaults carry no node type, so NodeType is set to null explicitly.
            var dto= new LogbookEntityTypeDefaultPermissionDto
            {
                EntityType = EntityTypeEnum.Device,
                NodeType = null,
                VisibleToUserId = userId
            };
            // Validation runs on the DTO just built, before the remote add.
            _logbookEntityTypeDefaultPermissionValidator.ValidateForSaving(dto);
            dto = _logbookServiceAccess.AddNewDefaultPermission(dto);
            return Mapper.Map<LogbookEntityTypeDefaultPermissionDto, LogbookEntityTypeDefaultPermission>(dto);
        }

        public LogbookEntityTypeDefaultPermission AddNewDefaultPermissionForNode(int userId, NodeType nodeType)
        {
            var dto = new LogbookEntityTypeDefaultPermissionDto
            {
                EntityType = EntityTypeEnum.Node,
                NodeType = Mapper.Map<NodeType, NodeTypeEnum>(nodeType),
                VisibleToUserId = userId
            };
            _logbookEntityTypeDefaultPermissionValidator.ValidateForSaving(dto);
            dto = _logbookServiceAccess.AddNewDefaultPermission(dto);
            return Mapper.Map<LogbookEntityTypeDefaultPermissionDto, LogbookEntityTypeDefaultPermission>(dto);
        }

        public LogbookEntryPermission AddNewPermission(int userId, int logbookEntryId)
        {
            var dto = new LogbookEntryPermissionDto
            {
                VisibleToUserId = userId,
                LogbookEntryId = logbookEntryId
            };
            dto = _logbookServiceAccess.AddNewPermission(dto);
            // The returned DTO, with whatever the server filled in, is mapped to a new
            // LogbookEntryPermission.
            return Mapper.Map<LogbookEntryPermissionDto, LogbookEntryPermission>(dto);
        }

        public IEnumerable<LogbookEntryWithNodeOrDevice> GetAllLogbookEntriesForCurrentUser()
        {
            // Maps the whole response in one step, without the user lookup done by
            // AttachUserNamesToLogbookEntries.
            return Mapper.Map<LogbookEntriesResponseDto, List<LogbookEntryWithNodeOrDevice>>(_logbookServiceAccess.GetAllLogbookEntriesForCurrentUser());
        }

        /// <summary>
        /// Maps the response to entries, then sets each entry's UserCreated from the response's
        /// Users list, matched on UserIdCreated. Single throws InvalidOperationException if no user
        /// or more than one user has that id, so the response must hold exactly one user per
        /// creator id. An empty entry list is returned empty with no lookups.
        /// </summary>
        private static List<LogbookEntryWithNodeOrDevice> AttachUserNamesToLogbookEntries(LogbookEntryResponseDto dto)
        {
            var logbookEntries = Mapper.Map<LogbookEntryResponseDto, List<LogbookEntryWithNodeOrDevice>>(dto);
            foreach (var entry in logbookEntries)
            {
                entry.UserCreated = Mapper.Map<UserDto, User>(dto.Users.Single(u => u.Id == entry.UserIdCreated));
            }

            return logbookEntries;
        }

        /// <summary>
        /// Creates an empty request and lets the callback set its filter fields. It then sends the
        /// request and splits the response into mapped permissions, returned through the out
        /// parameter, and mapped users, returned as the result.
        /// </summary>
        private List<User> LoadDefaultPermissions(out List<LogbookEntityTypeDefaultPermission> logbookEntryPermissions, Action<LogbookEntityTypeDefaultPermissionRequestDto> logbookEntityTypeDefaultPermissionRequestDto)
        {
            var request = new LogbookEntityTypeDefaultPermissionRequestDto();
            logbookEntityTypeDefaultPermissionRequestDto(request);
            var response = _logbookServiceAccess.LoadDefaultPermissions(request);

            logbookEntryPermissions = Mapper.Map<IList<LogbookEntityTypeDefaultPermissionDto>, List<LogbookEntityTypeDefaultPermission>>(response.LogbookEntityTypeDefaultPermissions);
            return Mapper.Map<IList<UserDto>, List<User>>(response.Users);
        }
    }
}
