// Stand-in of the Lanvolia server: IWcfPermissionService over the in-memory Store; calls belong to the Session's user.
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
    public class WcfPermissionService : IWcfPermissionService
    {
        public PermissionResponseDto GetAllPermissionsForPermissionSource(PermissionRequestDto permissionRequestDto)
        {
            var mine = All().Where(p => p.SourceId == permissionRequestDto.PermissionSource.Id && p.SourceIsGroup == permissionRequestDto.PermissionSource is GroupDto).ToList();
            return new PermissionResponseDto
            {
                GlobalPermissionEntries = mine.Where(p => p.Kind == Global).Select(p => GlobalEntry(p, true)).ToList(),
                ManufacturerPermissionEntries = mine.Where(p => p.Kind == Manufacturer).Select(p => ManufacturerEntry(p, false, true)).ToList(),
                NodePermissionEntries = mine.Where(p => p.Kind == Node).Select(p => NodeEntry(p, false, true)).ToList(),
            };
        }

        public GlobalPermissionResponseDto GetGlobalPermissions(GlobalPermissionRequestDto globalPermissionRequestDto)
        {
            return new GlobalPermissionResponseDto
            {
                PermissionEntriesByFilter = globalPermissionRequestDto.PermissionFilters.ToDictionary(f => f, f => All().Where(p => p.Kind == Global && p.Function == (int)f.PermissionFunction).Select(p => GlobalEntry(p, f.ResolveUsers)).ToList()),
            };
        }

        public ManufacturerPermissionResponseDto GetManufacturerPermissions(ManufacturerPermissionRequestDto manufacturerPermissionRequestDto)
        {
            int? target = manufacturerPermissionRequestDto.PermissionTarget?.Id;
            var groups = GroupsOf(target);
            return new ManufacturerPermissionResponseDto
            {
                PermissionEntriesByFilter = manufacturerPermissionRequestDto.PermissionFilters.ToDictionary(f => f, f => All()
                    .Where(p => p.Kind == Manufacturer && (f.PermissionFunction == null || p.Function == (int)f.PermissionFunction.Value))
                    .Where(p => p.TargetId == target || (f.PermissionFilterType != PermissionFilterTypeEnum.SearchOnlyDirectAtElement && groups.Contains(p.TargetId)))
                    .Select(p => ManufacturerEntry(p, p.TargetId != target, f.ResolveUsers)).ToList()),
            };
        }

        public NodePermissionResponseDto GetNodePermissions(NodePermissionRequestDto nodePermissionRequestDto)
        {
            int nodeId = WcfNodeService.Node(nodePermissionRequestDto.NodeId).Id.Value;
            var upwards = Ancestors(nodeId).ToList();
            var downwards = WcfNodeService.Descendants(nodeId).Select(n => n.Id).ToList();
            return new NodePermissionResponseDto
            {
                PermissionEntriesByFilter = nodePermissionRequestDto.PermissionFilters.ToDictionary(f => f, f =>
                {
                    var entries = All().Where(p => p.Kind == Node && (f.PermissionFunction == null || p.Function == (int)f.PermissionFunction.Value)).ToList();
                    switch (f.PermissionFilterType)
                    {
                        case PermissionFilterTypeEnum.SearchOnlyDirectAtElement:
                            entries = entries.Where(p => p.TargetId == nodeId).ToList();
                            break;
                        case PermissionFilterTypeEnum.SearchWholeTreeDownwards:
                            entries = entries.Where(p => p.TargetId == nodeId || downwards.Contains(p.TargetId)).ToList();
                            break;
                        case PermissionFilterTypeEnum.SearchUpwardsUntilFirstOccurrence:
                            int? first = upwards.FirstOrDefault(id => entries.Any(p => p.TargetId == id));
                            entries = entries.Where(p => p.TargetId == first).ToList();
                            break;
                        default:
                            entries = entries.Where(p => upwards.Contains(p.TargetId)).ToList();
                            break;
                    }

                    return entries.Select(p => NodeEntry(p, p.TargetId != nodeId, f.ResolveUsers)).ToList();
                }),
            };
        }

        public List<GlobalPermissionEntryDto> GetPermissionSourcesAndTargetsForGlobalPermission(GlobalPermissionFunctionEnum globalPermission) => All().Where(p => p.Kind == Global && p.Function == (int)globalPermission).Select(p => GlobalEntry(p, true)).ToList();

        public List<ManufacturerPermissionEntryDto> GetPermissionSourcesAndTargetsForManufacturerPermission(ManufacturerPermissionFunctionEnum manufacturerPermission) => All().Where(p => p.Kind == Manufacturer && p.Function == (int)manufacturerPermission).Select(p => ManufacturerEntry(p, false, true)).ToList();

        public List<NodePermissionEntryDto> GetPermissionSourcesAndTargetsForNodePermission(NodePermissionFunctionEnum nodePermission) => All().Where(p => p.Kind == Node && p.Function == (int)nodePermission).Select(p => NodeEntry(p, false, true)).ToList();

        public void SetGlobalPermission(SetGlobalPermissionRequestDto setGlobalPermissionRequestDto)
        {
            var request = setGlobalPermissionRequestDto;
            Set(Global, (int)request.PermissionFunction, null, request.PermissionSource, request.PermissionAction, request.PeriodOfValidity);
        }

        public void SetManufacturerPermission(SetManufacturerPermissionRequestDto setManufacturerPermissionRequestDto)
        {
            var request = setManufacturerPermissionRequestDto;
            Set(Manufacturer, (int)request.PermissionFunction, request.PermissionTarget.Id, request.PermissionSource, request.PermissionAction, request.PeriodOfValidity);
        }

        public void SetNodePermission(SetNodePermissionRequestDto setNodePermissionRequestDto)
        {
            var request = setNodePermissionRequestDto;
            Set(Node, (int)request.PermissionFunction, WcfNodeService.Node(request.NodeId).Id, request.PermissionSource, request.PermissionAction, request.PeriodOfValidity);
        }

        private const string Global = "Global", Manufacturer = "Manufacturer", Node = "Node";

        /// <summary>The global functions of a user: given to the user or to a group the user is in.</summary>
        internal static List<GlobalPermissionFunctionEnum> GlobalOf(Account account)
        {
            return account.GlobalPermissions.Concat(Of(account, Global, null).Select(p => (GlobalPermissionFunctionEnum)p.Function)).Distinct().ToList();
        }

        /// <summary>The node functions of a user at a node: given there or on a node above, to the user or a group of theirs (administrators: all).</summary>
        internal static List<NodePermissionFunctionEnum> NodeFunctionsOf(Account account, int nodeId)
        {
            if (GlobalOf(account).Contains(GlobalPermissionFunctionEnum.AllUserRights))
            {
                return Enum.GetValues(typeof(NodePermissionFunctionEnum)).Cast<NodePermissionFunctionEnum>().Where(f => f != NodePermissionFunctionEnum.Undefined).ToList();
            }

            return Ancestors(nodeId).SelectMany(id => Of(account, Node, id)).Select(p => (NodePermissionFunctionEnum)p.Function).Distinct().ToList();
        }

        /// <summary>The manufacturer functions of a user for a manufacturer: given on it or on a manufacturer group it is in (administrators: all).</summary>
        internal static List<ManufacturerPermissionFunctionEnum> ManufacturerFunctionsOf(Account account, int manufacturerId)
        {
            if (GlobalOf(account).Contains(GlobalPermissionFunctionEnum.AllUserRights))
            {
                return Enum.GetValues(typeof(ManufacturerPermissionFunctionEnum)).Cast<ManufacturerPermissionFunctionEnum>().Where(f => f != ManufacturerPermissionFunctionEnum.Undefined).ToList();
            }

            return new int?[] { manufacturerId }.Concat(GroupsOf(manufacturerId)).SelectMany(id => Of(account, Manufacturer, id)).Select(p => (ManufacturerPermissionFunctionEnum)p.Function).Distinct().ToList();
        }

        private static IEnumerable<Permission> Of(Account account, string kind, int? targetId)
        {
            var groups = Store.All<GroupDto>().Where(g => Members(g).Contains(account.User.Id.Value)).Select(g => g.Id).ToList();
            return All().Where(p => p.Kind == kind && (targetId == null || p.TargetId == targetId) && (p.SourceIsGroup ? groups.Contains(p.SourceId) : p.SourceId == account.User.Id));
        }

        /// <summary>Every permission in force: those of the table and the global functions the data file gives each user.</summary>
        private static IEnumerable<Permission> All()
        {
            var direct = Store.Accounts.SelectMany(a => a.GlobalPermissions.Select(f => new Permission { Kind = Global, Function = (int)f, SourceId = a.User.Id.Value }));
            return Store.All<Permission>().Where(p => p.ValidUntil == null || p.ValidUntil > DateTime.Now).Concat(direct).ToList();
        }

        private static void Set(string kind, int function, int? targetId, PermissionSource source, PermissionActionEnum action, TimeSpan? validity)
        {
            bool isGroup = source is GroupDto;
            Account account = isGroup ? null : WcfUserService.AccountOf(source.Id.Value);
            if (kind == Global && account != null)
            {
                account.GlobalPermissions.Remove((GlobalPermissionFunctionEnum)function);
            }

            Store.All<Permission>().Where(p => p.Kind == kind && p.Function == function && p.TargetId == targetId && p.SourceId == source.Id && p.SourceIsGroup == isGroup).ToList().ForEach(Store.Delete);
            if (action == PermissionActionEnum.Create)
            {
                Store.Save(new Permission
                {
                    Kind = kind, Function = function, TargetId = targetId, SourceId = source.Id.Value, SourceIsGroup = isGroup,
                    DateCreated = DateTime.Now, UserNameCreated = Session.Current.User.UserName, ValidUntil = validity == null ? (DateTime?)null : DateTime.Now + validity.Value,
                });
            }
        }

        /// <summary>The node and the nodes above it, nearest first.</summary>
        private static IEnumerable<int?> Ancestors(int nodeId)
        {
            for (NodeDto node = Store.Get<NodeDto>(nodeId); node != null; node = node.ParentId == null ? null : Store.Get<NodeDto>(node.ParentId))
            {
                yield return node.Id;
            }
        }

        private static List<int?> GroupsOf(int? manufacturerId) => Store.All<ManufacturerGroupDto>().Where(g => g.ChildrenManufacturerIds != null && manufacturerId != null && g.ChildrenManufacturerIds.Contains(manufacturerId.Value)).Select(g => g.Id).ToList();

        /// <summary>The users of a group, with those of its child groups.</summary>
        internal static List<int> Members(GroupDto group)
        {
            var children = (group.ChildrenGroupIds ?? new List<int>()).Select(id => Store.Get<GroupDto>(id)).Where(g => g != null);
            return (group.ChildrenUserIds ?? new List<int>()).Concat(children.SelectMany(Members)).Distinct().ToList();
        }

        private static PermissionSource Source(Permission p) => p.SourceIsGroup ? (PermissionSource)Store.Get<GroupDto>(p.SourceId) : Store.Get<UserDto>(p.SourceId);

        private static List<UserDto> Users(Permission p, bool resolve)
        {
            if (!resolve)
            {
                return null;
            }

            return p.SourceIsGroup ? Members(Store.Get<GroupDto>(p.SourceId)).Select(id => Store.Get<UserDto>(id)).Where(u => u != null).ToList() : new List<UserDto> { Store.Get<UserDto>(p.SourceId) };
        }

        private static GlobalPermissionEntryDto GlobalEntry(Permission p, bool resolve)
        {
            return new GlobalPermissionEntryDto { PermissionFunction = (GlobalPermissionFunctionEnum)p.Function, PermissionSource = Source(p), ResolvedUsers = Users(p, resolve), DateCreated = p.DateCreated, UserNameCreated = p.UserNameCreated };
        }

        private static ManufacturerPermissionEntryDto ManufacturerEntry(Permission p, bool inherited, bool resolve)
        {
            return new ManufacturerPermissionEntryDto
            {
                PermissionFunction = (ManufacturerPermissionFunctionEnum)p.Function, PermissionTarget = (ManufacturerPermissionTarget)Store.Get<ManufacturerDto>(p.TargetId) ?? Store.Get<ManufacturerGroupDto>(p.TargetId),
                IsInherited = inherited, PermissionSource = Source(p), ResolvedUsers = Users(p, resolve), DateCreated = p.DateCreated, UserNameCreated = p.UserNameCreated,
            };
        }

        private static NodePermissionEntryDto NodeEntry(Permission p, bool inherited, bool resolve)
        {
            return new NodePermissionEntryDto
            {
                PermissionFunction = (NodePermissionFunctionEnum)p.Function, Node = Store.Get<NodeDto>(p.TargetId), IsInherited = inherited,
                PermissionSource = Source(p), ResolvedUsers = Users(p, resolve), DateCreated = p.DateCreated, UserNameCreated = p.UserNameCreated,
            };
        }
    }
}
