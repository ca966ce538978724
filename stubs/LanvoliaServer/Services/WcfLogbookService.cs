// Stand-in of the Lanvolia server: IWcfLogbookService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfLogbookService : IWcfLogbookService
    {
        public void CreateLogbookEntriesForDevices(IList<int> deviceIds, LogbookEntryDto logbookEntryDto)
        {
            foreach (int deviceId in deviceIds)
            {
                CreateLogbookEntryForDevice(deviceId, Store.Copy<LogbookEntryDto>(logbookEntryDto));
            }
        }

        public LogbookEntryDto CreateLogbookEntryForDevice(int deviceId, LogbookEntryDto logbookEntryDto)
        {
            return Create(new LogbookLink { DeviceId = WcfDeviceService.Device(deviceId).Id }, logbookEntryDto, EntityTypeEnum.Device, null);
        }

        public LogbookEntryDto CreateLogbookEntryForNode(int nodeId, LogbookEntryDto logbookEntryDto)
        {
            NodeDto node = WcfNodeService.Node(nodeId);
            return Create(new LogbookLink { NodeId = node.Id }, logbookEntryDto, EntityTypeEnum.Node, node.NodeType);
        }

        public void DeleteLogbookEntityTypeDefaultPermission(LogbookEntityTypeDefaultPermissionDto logbookEntityTypeDefaultPermissionDto) => Store.Delete(logbookEntityTypeDefaultPermissionDto);

        public void DeleteLogbookEntry(LogbookEntryDto logbookEntryDto)
        {
            Store.Where<LogbookEntryPermissionDto>(("LogbookEntryId", logbookEntryDto.Id)).ForEach(Store.Delete);
            Store.Delete<LogbookLink>(logbookEntryDto.Id);
            Store.Delete(logbookEntryDto);
        }

        public void DeleteLogbookEntryPermission(LogbookEntryPermissionDto logbookEntryPermissionDto) => Store.Delete(logbookEntryPermissionDto);

        public LogbookEntityTypeDefaultPermissionResponseDto GetAllLogbookDefaultPermissionsByEntityTypeAndNodeType(LogbookEntityTypeDefaultPermissionRequestDto logbookEntityTypeDefaultPermissionRequestDto)
        {
            var permissions = Defaults(logbookEntityTypeDefaultPermissionRequestDto.EntityType, logbookEntityTypeDefaultPermissionRequestDto.NodeType);
            return new LogbookEntityTypeDefaultPermissionResponseDto { LogbookEntityTypeDefaultPermissions = permissions, Users = Users(permissions.Select(p => p.VisibleToUserId)) };
        }

        public LogbookEntryResponseDto GetAllLogbookEntriesByDeviceId(int deviceId) => Response(Store.Where<LogbookLink>(("DeviceId", deviceId)));

        public LogbookEntryResponseDto GetAllLogbookEntriesByNodeId(int nodeId) => Response(Store.Where<LogbookLink>(("NodeId", nodeId)));

        public LogbookEntriesResponseDto GetAllLogbookEntriesForCurrentUser()
        {
            var links = Store.All<LogbookLink>().Where(l => Visible(Store.Get<LogbookEntryDto>(l.Id))).ToList();
            return new LogbookEntriesResponseDto
            {
                DeviceWithLogbookEntries = links.Where(l => l.DeviceId != null).Select(l => new DeviceWithLogbookEntryDto { Device = Store.Get<DeviceDto>(l.DeviceId), LogbookEntry = Store.Get<LogbookEntryDto>(l.Id) }).ToList(),
                NodeWithLogbookEntries = links.Where(l => l.NodeId != null).Select(l => new NodeWithLogbookEntryDto { Node = Store.Get<NodeDto>(l.NodeId), LogbookEntry = Store.Get<LogbookEntryDto>(l.Id) }).ToList(),
                Users = Store.All<UserDto>().ToList(),
            };
        }

        public LogbookEntryPermissionResponseDto GetLogbookEntryPermissionsByLogbookEntryId(int logbookEntryId)
        {
            var permissions = Store.Where<LogbookEntryPermissionDto>(("LogbookEntryId", logbookEntryId));
            LogbookLink link = Store.Get<LogbookLink>(logbookEntryId);
            var defaults = link == null ? new List<LogbookEntityTypeDefaultPermissionDto>() : link.DeviceId != null ? Defaults(EntityTypeEnum.Device, null) : Defaults(EntityTypeEnum.Node, Store.Get<NodeDto>(link.NodeId)?.NodeType);
            return new LogbookEntryPermissionResponseDto { LogbookEntryPermissions = permissions, LogbookDefaultPermissions = defaults, Users = Users(permissions.Select(p => p.VisibleToUserId).Concat(defaults.Select(d => d.VisibleToUserId))) };
        }

        public LogbookEntityTypeDefaultPermissionDto SaveLogbookEntityTypeDefaultPermission(LogbookEntityTypeDefaultPermissionDto dto) => Store.Save(dto);

        public LogbookEntryPermissionDto SaveLogbookEntryPermissionForLogbookEntry(LogbookEntryPermissionDto logbookEntryPermissionDto) => Store.Save(logbookEntryPermissionDto);

        public LogbookEntryDto UpdateLogbookEntry(LogbookEntryDto dto)
        {
            LogbookEntryDto entry = Store.Get<LogbookEntryDto>(dto.Id) ?? throw new ArgumentException("Unknown logbook entry " + dto.Id);
            entry.LogbookData = dto.LogbookData;
            entry.DateUpdated = DateTime.Now;
            entry.UserIdUpdated = Session.Current.User.Id.Value;
            entry.UserUpdatedName = Session.Current.User.UserName;
            return entry;
        }

        private static LogbookEntryDto Create(LogbookLink link, LogbookEntryDto entry, EntityTypeEnum entityType, NodeTypeEnum? nodeType)
        {
            UserDto user = Session.Current.User;
            entry.Id = null;
            entry.DateCreated = entry.DateUpdated = DateTime.Now;
            entry.UserIdCreated = entry.UserIdUpdated = user.Id.Value;
            entry.UserCreatedName = entry.UserUpdatedName = user.UserName;
            Store.Save(entry);
            link.Id = entry.Id;
            Store.Save(link);
            foreach (LogbookEntityTypeDefaultPermissionDto permission in Defaults(entityType, nodeType))
            {
                Store.Save(new LogbookEntryPermissionDto { LogbookEntryId = entry.Id.Value, VisibleToUserId = permission.VisibleToUserId });
            }

            return entry;
        }

        private static List<LogbookEntityTypeDefaultPermissionDto> Defaults(EntityTypeEnum entityType, NodeTypeEnum? nodeType)
        {
            return Store.All<LogbookEntityTypeDefaultPermissionDto>().Where(p => p.EntityType == entityType && (nodeType == null || p.NodeType == null || p.NodeType == nodeType)).ToList();
        }

        /// <summary>An entry is visible to the one who wrote it, to the users it is shared with, and to administrators.</summary>
        private static bool Visible(LogbookEntryDto entry)
        {
            Account account = Session.Current;
            return entry != null && (entry.UserIdCreated == account.User.Id || WcfPermissionService.GlobalOf(account).Contains(GlobalPermissionFunctionEnum.AllUserRights)
                || Store.All<LogbookEntryPermissionDto>().Any(p => p.LogbookEntryId == entry.Id && p.VisibleToUserId == account.User.Id));
        }

        private static LogbookEntryResponseDto Response(IEnumerable<LogbookLink> links)
        {
            var entries = links.Select(l => Store.Get<LogbookEntryDto>(l.Id)).Where(Visible).ToList();
            return new LogbookEntryResponseDto { LogbookEntries = entries, Users = Users(entries.SelectMany(e => new[] { e.UserIdCreated, e.UserIdUpdated })) };
        }

        private static List<UserDto> Users(IEnumerable<int> ids) => Store.Where<UserDto>(("Id", ids.Distinct().ToList()));
    }
}
