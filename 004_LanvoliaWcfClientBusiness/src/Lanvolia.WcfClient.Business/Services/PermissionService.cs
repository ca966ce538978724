/*
 * Translates permission work between the client's user, group, node and manufacturer entities and
 * the WCF permission DTOs, in both directions. Read methods build a request DTO, often with one or
 * more filters, send it through the injected service access object, and map each returned entry
 * back into a client-side permission entry using AutoMapper. Write methods build create or delete
 * requests whose source is a user or group DTO and whose target is a node id or a manufacturer or
 * manufacturer-group DTO. Manufacturer responsibility checks chain these pieces: a filtered query,
 * a helper that pulls resolved users per function, then create and delete calls on this same
 * class. The class keeps no state besides its two injected dependencies, so calls need no
 * particular order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Lanvolia.Common;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Userrights;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Evlevel.Common.Extensions;
using GlobalPermissionEntry = Lanvolia.WcfClient.Common.Entities.Userrights.GlobalPermissionEntry;
using ManufacturerPermissionEntry = Lanvolia.WcfClient.Common.Entities.Userrights.ManufacturerPermissionEntry;
using NodePermissionEntry = Lanvolia.WcfClient.Common.Entities.Userrights.NodePermissionEntry;

namespace Lanvolia.WcfClient.Business.Services
{
    /// <summary>
    /// Implements IPermissionService on top of ServiceBase; every remote call goes through
    /// _serviceAccess, and only ResolveGlobalPermissions uses the resolver.
    /// </summary>
    public class PermissionService : ServiceBase, IPermissionService
    {
        /// <summary>
        /// Used only by ResolveGlobalPermissions, which hands it global functions as WCF enum
        /// values and gets WCF enum values back.
        /// </summary>
        private readonly Lanvolia.Common.Interfaces.IPermissionResolver _permissionResolver;
        /// <summary>
        /// Remote gateway for every permission query and every create or delete request this class
        /// sends.
        /// </summary>
        private readonly IPermissionServiceAccess _serviceAccess;

        /// <summary>
        /// Stores both dependencies as given; neither argument is checked for null here, so a
        /// missing dependency shows up only when a method first uses it.
        /// </summary>
        public PermissionService(IPermissionServiceAccess serviceAccess,
            Lanvolia.Common.Interfaces.IPermissionResolver permissionResolver)
        {
            _serviceAccess = serviceAccess;
            _permissionResolver = permissionResolver;
        }

        /// <summary>
        /// Deletes one global permission. The argument must be a GlobalPermissionEntry at runtime,
        /// because the function is read through a cast that throws InvalidCastException for any
        /// other PermissionBaseItem subtype.
        /// </summary>
        public void DeleteGlobalPermission(PermissionBaseItem permission)
        {
            if (permission == null)
                throw new Exception("No permission selected!");

            if (!permission.UserOrGroupId.HasValue)
                throw new Exception("No user selected");

            // A UserGroup becomes a GroupDto; any other kind of UserOrGroup is sent as a UserDto
            // with the same id.
            PermissionSource permissionSource;
            if (permission.UserOrGroup is UserGroup)
                permissionSource = new GroupDto { Id = permission.UserOrGroup.Id };
            else
                permissionSource = new UserDto { Id = permission.UserOrGroup.Id };

            // The function goes through Mapper rather than a numeric cast, so it depends on an
            // AutoMapper mapping between GlobalPermissionFunction and GlobalPermissionFunctionEnum
            // being configured.
            SetGlobalPermissionRequestDto request = new SetGlobalPermissionRequestDto
            {
                PermissionAction = PermissionActionEnum.Delete,
                PermissionFunction = Mapper.Map<GlobalPermissionFunction, GlobalPermissionFunctionEnum>(((GlobalPermissionEntry)permission).Function),
                PermissionSource = permissionSource
            };

            _serviceAccess.SetGlobalPermission(request);
        }

        /// <summary>
        /// Deletes one manufacturer permission described by a client entry. NodeId and
        /// UserOrGroupId must both have values, although the request carries no node id; the
        /// argument must be a ManufacturerPermissionEntry, or the cast at the function line throws.
        /// </summary>
        public void DeleteManufacturerPermission(PermissionBaseItem permission)
        {
            if (permission == null)
                throw new Exception("No permission selected!");

            if (!permission.NodeId.HasValue)
                throw new Exception("No node selected");

            if (!permission.UserOrGroupId.HasValue)
                throw new Exception("No user selected");

            PermissionSource permissionSource;
            if (permission.UserOrGroup is UserGroup)
                permissionSource = new GroupDto { Id = permission.UserOrGroup.Id };
            else
                permissionSource = new UserDto { Id = permission.UserOrGroup.Id };

            // A ManufacturerGroup target becomes a ManufacturerGroupDto; anything else is sent as
            // a single ManufacturerDto.
            ManufacturerPermissionTarget permissionTarget;
            if (permission.ManufacturerOrGroup is ManufacturerGroup)
                permissionTarget = new ManufacturerGroupDto { Id = permission.ManufacturerOrGroup.Id };
            else
                permissionTarget = new ManufacturerDto { Id = permission.ManufacturerOrGroup.Id };

            // Unlike the id-based overload, the function is converted by a plain enum cast, which
            // keeps the underlying numeric value, so both enums must use the same numbers for the
            // same function.
            var request = new SetManufacturerPermissionRequestDto
            {
                PermissionAction = PermissionActionEnum.Delete,
                PermissionFunction =
                    (ManufacturerPermissionFunctionEnum)((Lanvolia.WcfClient.Common.Entities.Userrights.ManufacturerPermissionEntry)permission).Function,
                PermissionSource = permissionSource,
                PermissionTarget = permissionTarget
            };

            _serviceAccess.SetManufacturerPermission(request);
        }

        /// <summary>
        /// Id-based delete used by CheckAndCorrectResposibleUsers. The source is always a single
        /// user and the target always a single manufacturer, never a group, and nothing is
        /// validated before the request is sent.
        /// </summary>
        public void DeleteManufacturerPermission(int userId, int manufacturerId, ManufacturerPermissionFunction permission)
        {
            PermissionSource permissionSource = new UserDto { Id = userId };
            ManufacturerPermissionTarget permissionTarget = new ManufacturerDto { Id = manufacturerId };

            var request = new SetManufacturerPermissionRequestDto
            {
                PermissionAction = PermissionActionEnum.Delete,
                PermissionFunction = Mapper.Map<ManufacturerPermissionFunction, ManufacturerPermissionFunctionEnum>(permission),
                PermissionSource = permissionSource,
                PermissionTarget = permissionTarget
            };

            _serviceAccess.SetManufacturerPermission(request);
        }

        /// <summary>
        /// Deletes one node permission. The argument must be a NodePermissionEntry, whose function
        /// is cast by numeric value to NodePermissionFunctionEnum; the node id comes from NodeId
        /// and the source id from UserOrGroup.Id.
        /// </summary>
        public void DeleteNodePermission(PermissionBaseItem permission)
        {
            if (permission == null)
                throw new Exception("No permission selected!");

            if (!permission.NodeId.HasValue)
                throw new Exception("No node selected");

            if (!permission.UserOrGroup.Id.HasValue)
                throw new Exception("No user selected");

            // The request is built in the branch that matches the runtime type of UserOrGroup: a
            // UserGroup gives a GroupDto source and a User gives a UserDto source.
            SetNodePermissionRequestDto request = null;

            if (permission.UserOrGroup is UserGroup)
            {
                request = new SetNodePermissionRequestDto
                {
                    PermissionAction = PermissionActionEnum.Delete,
                    PermissionFunction = (NodePermissionFunctionEnum)((NodePermissionEntry)permission).Function,
                    NodeId = permission.NodeId.Value,
                    PermissionSource = new GroupDto { Id = permission.UserOrGroup.Id.Value }
                };
            }
            else if (permission.UserOrGroup is User)
            {
                request = new SetNodePermissionRequestDto
                {
                    PermissionAction = PermissionActionEnum.Delete,
                    PermissionFunction = (NodePermissionFunctionEnum)((NodePermissionEntry)permission).Function,
                    NodeId = permission.NodeId.Value,
                    PermissionSource = new UserDto { Id = permission.UserOrGroup.Id.Value }
                };
            }

            _serviceAccess.SetNodePermission(request);
        }

        /// <summary>
        /// Collects the permissions in the subtree of a node and those inherited from above it,
        /// each tagged with a LevelIndicator. A node without an id returns an empty list with no
        /// remote call.
        /// </summary>
        public List<PermissionBaseItem> GetAllChildNodePermissions(Node node)
        {
            if (!node.Id.HasValue)
                return new List<PermissionBaseItem>();

            // Two filters go out in one request, one searching downwards through the tree and one
            // searching upwards. The response groups entries per filter, and the filter key tells
            // the loop below which direction an entry came from.
            var nodeFilter = new NodePermissionFilterDto { PermissionFilterType = PermissionFilterTypeEnum.SearchWholeTreeDownwards };
            var rootNodeFilter = new NodePermissionFilterDto
            {
                PermissionFilterType = PermissionFilterTypeEnum.SearchWholeTreeUpwards
            };

            NodePermissionRequestDto nodePermissionRequestDto = new NodePermissionRequestDto
            {
                NodeId = node.Id.Value,
                PermissionFilters = new List<NodePermissionFilterDto> {nodeFilter, rootNodeFilter}
            };

            NodePermissionResponseDto rights = _serviceAccess.GetNodePermissions(nodePermissionRequestDto);
            List<PermissionBaseItem> permissions = new List<PermissionBaseItem>();

            // Each key/value pair is one filter and its entries. The value passes through
            // EmptyListIfNull before the inner loop walks it.
            foreach (var kvp in rights.PermissionEntriesByFilter)
            {
                foreach (var rightEntry in kvp.Value.EmptyListIfNull())
                {
                    // A source that is not a UserDto is cast to GroupDto, so any third source type
                    // would throw InvalidCastException here.
                    IBaseItem userOrGroup = rightEntry.PermissionSource as UserDto != null
                        ? Mapper.Map<Lanvolia.WcfDto.Dtos.UserDto, User>((UserDto) rightEntry.PermissionSource)
                        : (IBaseItem) Mapper.Map<Lanvolia.WcfDto.Dtos.GroupDto, UserGroup>((GroupDto) rightEntry.PermissionSource);
                    // The entry's node is mapped into ManufacturerOrGroup, and its NodeNamePath is
                    // wrapped in a MultilanguageString. Every entry starts as Direct.
                    NodePermissionEntryForQuickAdministration entry = new NodePermissionEntryForQuickAdministration
                    {
                        UserNameCreated = rightEntry.UserNameCreated,
                        DateCreated = rightEntry.DateCreated,
                        UserOrGroup = userOrGroup,
                        ManufacturerOrGroup = Mapper.Map<WcfDto.Dtos.NodeDto, Node>(rightEntry.Node),
                        NodeNamePath = new MultilanguageString(rightEntry.Node.NodeNamePath),
                        Function = Mapper.Map<NodePermissionFunctionEnum, NodePermissionFunction>(rightEntry.PermissionFunction),
                        IsInherited = rightEntry.IsInherited,
                        Indicator = LevelIndicator.Direct,
                    };
                    // Inherited entries are retagged by filter direction: from the upwards filter
                    // they become FromUpper, and from the downwards filter they become FromLower.
                    if (rightEntry.IsInherited)
                    {
                        entry.Indicator = (kvp.Key.PermissionFilterType == PermissionFilterTypeEnum.SearchWholeTreeUpwards)
                            ? LevelIndicator.FromUpper
                            : LevelIndicator.FromLower;
                    }
                    // The only entries skipped are direct ones returned by the upwards filter. For
                    // example, a non-inherited entry under the upwards key stays Direct and is
                    // dropped, while the same kind of entry under the downwards key is kept.
                    // Inherited entries under either key are always kept.
                    if (!(entry.Indicator == LevelIndicator.Direct &&
                          kvp.Key.PermissionFilterType == PermissionFilterTypeEnum.SearchWholeTreeUpwards))
                    {
                        permissions.Add(entry);
                    }
                }
            }
            return permissions;
        }

        /// <summary>
        /// Lists every permission on one manufacturer or manufacturer group, selected by the
        /// runtime type of the tree node's OriginalItem. The permission target id comes from
        /// OriginalItemId.
        /// </summary>
        public List<PermissionBaseItem> GetAllManufacturerPermissions(ManufacturerTreeNode manufacturerTreeNode)
        {
            var request = new ManufacturerPermissionRequestDto();
            // The single filter is sent with default property values, so no filter type or
            // function is set explicitly.
            var filterDto = new ManufacturerPermissionFilterDto();

            // An OriginalItem that is neither a Manufacturer nor a ManufacturerGroup throws
            // ArgumentException before any remote call.
            if (manufacturerTreeNode.OriginalItem is Manufacturer)
            {
                request.PermissionTarget = new ManufacturerDto
                {
                    Id = manufacturerTreeNode.OriginalItemId,
                };
            }
            else if (manufacturerTreeNode.OriginalItem is ManufacturerGroup)
            {
                request.PermissionTarget = new ManufacturerGroupDto
                {
                    Id = manufacturerTreeNode.OriginalItemId,
                };
            }
            else
            {
                throw new ArgumentException("No group or user");
            }

            request.PermissionFilters = new List<ManufacturerPermissionFilterDto> { filterDto };
            var rights = _serviceAccess.GetManufacturerPermissions(request);
            var permissions = new List<PermissionBaseItem>();
            foreach (var kvp in rights.PermissionEntriesByFilter)
            {
                foreach (var rightEntry in kvp.Value.EmptyListIfNull())
                {
                    var userOrGroup = rightEntry.PermissionSource is UserDto
                        ? Mapper.Map<UserDto, User>((UserDto) rightEntry.PermissionSource)
                        : (IBaseItem)Mapper.Map<GroupDto, UserGroup>((GroupDto) rightEntry.PermissionSource);

                    // A target that is not a ManufacturerDto is treated as a ManufacturerGroupDto;
                    // the cast throws for any other target type.
                    IBaseItem manufacturerOrGroup;
                    if (rightEntry.PermissionTarget is ManufacturerDto)
                    {
                        manufacturerOrGroup =
                            (IBaseItem) Mapper.Map<ManufacturerDto, Manufacturer>((ManufacturerDto) rightEntry.PermissionTarget);
                    }
                    else
                    {
                        manufacturerOrGroup =
                            (IBaseItem)
                                Mapper.Map<ManufacturerGroupDto, ManufacturerGroup>((ManufacturerGroupDto) rightEntry.PermissionTarget);
                    }

                    var entry = new ManufacturerPermissionEntry
                    {
                        Function = Mapper.Map<ManufacturerPermissionFunctionEnum, ManufacturerPermissionFunction>(rightEntry.PermissionFunction),
                        ManufacturerOrGroup = manufacturerOrGroup,
                        UserOrGroup = userOrGroup,
                        IsInherited = rightEntry.IsInherited,
                        UserNameCreated = rightEntry.UserNameCreated,
                        DateCreated = rightEntry.DateCreated
                    };

                    permissions.Add(entry);
                }
            }
            return permissions;
        }

        /// <summary>
        /// Lists the permissions on one node through a single default filter. As with the child
        /// query, a node without an id returns an empty list with no remote call.
        /// </summary>
        public List<PermissionBaseItem> GetAllNodePermissions(Node node)
        {
            if (!node.Id.HasValue)
                return new List<PermissionBaseItem>();

            // Filter left at its default values; results are mapped into NodePermissionEntry
            // without any LevelIndicator.
            var targetOnlyFilter = new NodePermissionFilterDto();

            NodePermissionRequestDto nodePermissionRequestDto = new NodePermissionRequestDto
            {
                NodeId = node.Id.Value,
                PermissionFilters = new List<NodePermissionFilterDto> { targetOnlyFilter }
            };

            NodePermissionResponseDto rights = _serviceAccess.GetNodePermissions(nodePermissionRequestDto);
            var permissions = new List<PermissionBaseItem>();

            foreach (var kvp in rights.PermissionEntriesByFilter)
            {
                foreach (var rightEntry in kvp.Value.EmptyListIfNull())
                {
                    IBaseItem userOrGroup = rightEntry.PermissionSource is UserDto
                        ? Mapper.Map<UserDto, User>((UserDto) rightEntry.PermissionSource)
                        : (IBaseItem) Mapper.Map<GroupDto, UserGroup>((GroupDto) rightEntry.PermissionSource);

                    var entry = new NodePermissionEntry
                    {
                        UserOrGroup = userOrGroup,
                        ManufacturerOrGroup = Mapper.Map<WcfDto.Dtos.NodeDto, Node>(rightEntry.Node),
                        Function = Mapper.Map<NodePermissionFunctionEnum, NodePermissionFunction>(rightEntry.PermissionFunction),
                        IsInherited = rightEntry.IsInherited,
                        UserNameCreated = rightEntry.UserNameCreated,
                        DateCreated = rightEntry.DateCreated
                    };

                    permissions.Add(entry);
                }
            }
            return permissions;
        }

        /// <summary>
        /// Gathers node, manufacturer and global permissions held by one user or group in a single
        /// remote call. The source type comes from OriginalItem, and its id from OriginalItemId.
        /// </summary>
        public List<PermissionBaseItem> GetAllUserPermissions(UserTreeNode userTreeNode)
        {
            var request = new PermissionRequestDto();

            if (userTreeNode.OriginalItem is User)
            {
                request.PermissionSource = new UserDto()
                {
                    Id = userTreeNode.OriginalItemId,
                };
            }
            else if (userTreeNode.OriginalItem is UserGroup)
            {
                request.PermissionSource = new GroupDto()
                {
                    Id = userTreeNode.OriginalItemId,
                };
            }
            else
            {
                // Any OriginalItem other than a User or UserGroup throws before the service is
                // called.
                throw new ArgumentException("No group or user");
            }

            PermissionResponseDto rights = _serviceAccess.GetAllPermissionsForPermissionSource(request);
            List<PermissionBaseItem> permissions = new List<PermissionBaseItem>();

            // Node entries come first in the result; each node is mapped into ManufacturerOrGroup,
            // just as the node queries above do.
            foreach (var entry in rights.NodePermissionEntries.EmptyListIfNull())
            {
                IBaseItem userOrGroup = entry.PermissionSource is UserDto
                    ? Mapper.Map<UserDto, User>((UserDto) entry.PermissionSource)
                    : (IBaseItem) Mapper.Map<GroupDto, UserGroup>((GroupDto) entry.PermissionSource);
                Lanvolia.WcfClient.Common.Entities.Userrights.NodePermissionEntry nodeEntry =
                    new Lanvolia.WcfClient.Common.Entities.Userrights.NodePermissionEntry
                    {
                        UserOrGroup = userOrGroup,
                        ManufacturerOrGroup =
                            Mapper.Map<WcfDto.Dtos.NodeDto, Node>(entry.Node),
                        Function = Mapper.Map<NodePermissionFunctionEnum, NodePermissionFunction>(entry.PermissionFunction),
                        IsInherited = entry.IsInherited,
                        UserNameCreated = entry.UserNameCreated,
                        DateCreated = entry.DateCreated
                    };
                permissions.Add(nodeEntry);
            }

            // Manufacturer entries are appended second. The target becomes a Manufacturer for a
            // ManufacturerDto and a ManufacturerGroup otherwise.
            foreach (var entry in rights.ManufacturerPermissionEntries.EmptyListIfNull())
            {
                IBaseItem target = entry.PermissionTarget is ManufacturerDto
                    ? Mapper.Map<ManufacturerDto, Manufacturer>((ManufacturerDto) entry.PermissionTarget)
                    : (IBaseItem)
                        Mapper.Map<ManufacturerGroupDto, ManufacturerGroup>((ManufacturerGroupDto)
                            entry.PermissionTarget);
                IBaseItem source = entry.PermissionSource is UserDto
                    ? Mapper.Map<UserDto, User>((UserDto) entry.PermissionSource)
                    : (IBaseItem) Mapper.Map<GroupDto, UserGroup>((GroupDto) entry.PermissionSource);
                Lanvolia.WcfClient.Common.Entities.Userrights.ManufacturerPermissionEntry manufacturerEntry =
                    new Lanvolia.WcfClient.Common.Entities.Userrights.ManufacturerPermissionEntry
                    {
                        UserOrGroup = source,
                        ManufacturerOrGroup = target,
                        Function = Mapper.Map<ManufacturerPermissionFunctionEnum, ManufacturerPermissionFunction>(entry.PermissionFunction),
                        IsInherited = entry.IsInherited,
                        UserNameCreated = entry.UserNameCreated,
                        DateCreated = entry.DateCreated
                    };
                permissions.Add(manufacturerEntry);
            }

            // Global entries are appended last and have no target, so ManufacturerOrGroup stays
            // unset on them.
            foreach (var entry in rights.GlobalPermissionEntries.EmptyListIfNull())
            {
                IBaseItem userOrGroup = entry.PermissionSource is UserDto
                    ? Mapper.Map<UserDto, User>((UserDto) entry.PermissionSource)
                    : (IBaseItem) Mapper.Map<GroupDto, UserGroup>((GroupDto) entry.PermissionSource);
                Lanvolia.WcfClient.Common.Entities.Userrights.GlobalPermissionEntry globalEntry =
                    new Lanvolia.WcfClient.Common.Entities.Userrights.GlobalPermissionEntry
                    {
                        UserOrGroup = userOrGroup,
                        Function = Mapper.Map<GlobalPermissionFunctionEnum, GlobalPermissionFunction>(entry.PermissionFunction),
                        IsInherited = entry.IsInherited,
                        UserNameCreated = entry.UserNameCreated,
                        DateCreated = entry.DateCreated
                    };
                permissions.Add(globalEntry);
            }

            // The combined list keeps the order node, manufacturer, global, and within each group
            // the order of the response.
            return permissions;
        }

        /// <summary>
        /// Returns the users who hold NodeManager directly on the node. ResolveUsers asks the
        /// service to fill ResolvedUsers on each entry, which the helper below reads.
        /// </summary>
        public List<User> GetNodeManager(int nodeId)
        {
            // SearchOnlyDirectAtElement limits the result to permissions set on this node itself,
            // so permissions held on ancestors are not included.
            var nodeFilter = new NodePermissionFilterDto
            {
                PermissionFilterType = PermissionFilterTypeEnum.SearchOnlyDirectAtElement,
                PermissionFunction = NodePermissionFunctionEnum.NodeManager,
                ResolveUsers = true
            };

            NodePermissionRequestDto nodePermissionRequestDto = new NodePermissionRequestDto
            {
                NodeId = nodeId,
                PermissionFilters = new List<NodePermissionFilterDto> {nodeFilter}
            };

            NodePermissionResponseDto rights = _serviceAccess.GetNodePermissions(nodePermissionRequestDto);

            // The helper picks the response entry whose filter key has NodeManager as its
            // function, then returns its resolved users de-duplicated and ordered by id.
            return GetResponsibleUsersByNodePermissonFunctionFromResponse(rights,
                NodePermissionFunctionEnum.NodeManager);
        }

        /// <summary>
        /// Runs the synchronous lookup on a thread-pool task. The token only stops the task if it
        /// is cancelled before the task starts; the remote call itself does not observe it.
        /// </summary>
        public Task<OemAndSupplierManagers> GetOemAndSupplierNodeManagerAsync(int nodeId,
            CancellationToken cancellationToken)
        {
            return Task.Run(() => GetOemAndSupplierNodeManager(nodeId), cancellationToken);
        }

        /// <summary>
        /// Fetches direct NodeManager and SupplierManager holders for one node in a single request
        /// with two filters, then splits the response by filter function.
        /// </summary>
        public OemAndSupplierManagers GetOemAndSupplierNodeManager(int nodeId)
        {
            var nodeFilterOem = new NodePermissionFilterDto
            {
                PermissionFilterType = PermissionFilterTypeEnum.SearchOnlyDirectAtElement,
                PermissionFunction = NodePermissionFunctionEnum.NodeManager,
                ResolveUsers = true
            };
            var nodeFilterSupplier = new NodePermissionFilterDto
            {
                PermissionFilterType = PermissionFilterTypeEnum.SearchOnlyDirectAtElement,
                PermissionFunction = NodePermissionFunctionEnum.SupplierManager,
                ResolveUsers = true
            };

            NodePermissionRequestDto nodePermissionRequestDto = new NodePermissionRequestDto
            {
                NodeId = nodeId,
                PermissionFilters = new List<NodePermissionFilterDto> {nodeFilterOem, nodeFilterSupplier}
            };

            NodePermissionResponseDto rights = _serviceAccess.GetNodePermissions(nodePermissionRequestDto);

            // Each helper call uses Single on the filter keys, so each of the two functions must
            // appear on exactly one filter key in the response, or the call throws
            // InvalidOperationException.
            return new OemAndSupplierManagers
            {
                ManagerOem =
                    GetResponsibleUsersByNodePermissonFunctionFromResponse(rights,
                        NodePermissionFunctionEnum.NodeManager),
                ManagerSupplier =
                    GetResponsibleUsersByNodePermissonFunctionFromResponse(rights,
                        NodePermissionFunctionEnum.SupplierManager),
            };
        }

        /// <summary>
        /// Lists every holder of one global function. The function is mapped to the WCF enum for
        /// the request, and the original client value is written back onto each result entry.
        /// </summary>
        public System.Collections.Generic.IEnumerable<GlobalPermissionEntry>
            GetPermissionSourcesAndTargetsForGlobalPermission(
                GlobalPermissionFunction globalPermissionFunction)
        {
            var response =
                _serviceAccess.GetPermissionSourcesAndTargetsForGlobalPermission(
                    Mapper.Map<GlobalPermissionFunction, GlobalPermissionFunctionEnum>(globalPermissionFunction));

            List<Lanvolia.WcfClient.Common.Entities.Userrights.GlobalPermissionEntry> result =
                new List<GlobalPermissionEntry>();
            // The response is enumerated directly without a null check, unlike the EmptyListIfNull
            // calls elsewhere in this class.
            foreach (var responseEntry in response)
            {
                var permissionSource = responseEntry.PermissionSource;
                Lanvolia.WcfClient.Common.Interfaces.IBaseItem userOrGroup;

                if (permissionSource is UserDto)
                {
                    userOrGroup =
                        Mapper.Map<UserDto, Lanvolia.WcfClient.Common.Entities.Users.User>(
                            (UserDto) permissionSource);
                }
                else if (permissionSource is GroupDto)
                {
                    userOrGroup =
                        Mapper.Map<GroupDto, Lanvolia.WcfClient.Common.Entities.Userrights.UserGroup>((GroupDto)
                            permissionSource);
                }
                else
                {
                    // A source that is neither a user nor a group aborts the whole call with
                    // NotImplementedException, and the entries built so far are discarded.
                    throw new NotImplementedException("Unknown PermissionSource type!");
                }

                result.Add(new GlobalPermissionEntry
                {
                    Function = globalPermissionFunction,
                    IsInherited = responseEntry.IsInherited,
                    UserOrGroup = userOrGroup,
                    ManufacturerOrGroup = userOrGroup,
                    UserNameCreated = responseEntry.UserNameCreated,
                    DateCreated = responseEntry.DateCreated
                });
            }

            return result;
        }

        /// <summary>
        /// Lists every source and target pair for one manufacturer function. Both the source and
        /// the target are checked by type, and unknown types throw NotImplementedException.
        /// </summary>
        public System.Collections.Generic.IEnumerable<ManufacturerPermissionEntry>
            GetPermissionSourcesAndTargetsForManufacturerPermission(
                ManufacturerPermissionFunction manufacturerPermission)
        {
            var responses =
                _serviceAccess.GetPermissionSourcesAndTargetsForManufacturerPermission(
                    Mapper.Map<ManufacturerPermissionFunction, ManufacturerPermissionFunctionEnum>(manufacturerPermission));

            List<ManufacturerPermissionEntry> result =
                new List<ManufacturerPermissionEntry>();
            foreach (var responseEntry in responses)
            {
                var permissionSource = responseEntry.PermissionSource;
                Lanvolia.WcfClient.Common.Interfaces.IBaseItem userOrGroup;

                if (permissionSource is UserDto)
                {
                    userOrGroup =
                        Mapper.Map<UserDto, User>((UserDto) permissionSource);
                }
                else if (permissionSource is GroupDto)
                {
                    userOrGroup =
                        Mapper.Map<GroupDto, UserGroup>((GroupDto)
                            permissionSource);
                }
                else
                {
                    throw new NotImplementedException("Unknown PermissionSource type!");
                }

                var permissionTarget = responseEntry.PermissionTarget;
                Lanvolia.WcfClient.Common.Interfaces.IBaseItem manufacturerOrGroup;

                if (permissionTarget is ManufacturerDto)
                {
                    manufacturerOrGroup =
                        Mapper.Map<ManufacturerDto, Manufacturer>(
                            (ManufacturerDto) permissionTarget);
                }
                else if (permissionTarget is ManufacturerGroupDto)
                {
                    manufacturerOrGroup =
                        Mapper.Map<ManufacturerGroupDto, ManufacturerGroup>(
                            (ManufacturerGroupDto) permissionTarget);
                }
                else
                {
                    throw new NotImplementedException("Unknown PermissionTarget type!");
                }

                // Function is the caller's argument, not a value read from the response entry.
                result.Add(new ManufacturerPermissionEntry
                {
                    Function = manufacturerPermission,
                    IsInherited = responseEntry.IsInherited,
                    UserOrGroup = userOrGroup,
                    ManufacturerOrGroup = manufacturerOrGroup,
                    UserNameCreated = responseEntry.UserNameCreated,
                    DateCreated = responseEntry.DateCreated
                });
            }

            return result;
        }

        /// <summary>
        /// Lists every source and node pair for one node function. The node of each response entry
        /// is mapped into ManufacturerOrGroup.
        /// </summary>
        public System.Collections.Generic.IEnumerable<NodePermissionEntry>
            GetPermissionSourcesAndTargetsForNodePermission(
            NodePermissionFunction nodePermission)
        {
            var responses =
                _serviceAccess.GetPermissionSourcesAndTargetsForNodePermission(
                    Mapper.Map<NodePermissionFunction, NodePermissionFunctionEnum>(nodePermission));

            List<NodePermissionEntry> result =
                new List<NodePermissionEntry>();
            foreach (var responseEntry in responses)
            {
                var permissionSource = responseEntry.PermissionSource;
                Lanvolia.WcfClient.Common.Interfaces.IBaseItem userOrGroup;

                if (permissionSource is UserDto)
                {
                    userOrGroup =
                        Mapper.Map<UserDto, Lanvolia.WcfClient.Common.Entities.Users.User>(
                            (UserDto) permissionSource);
                }
                else if (permissionSource is GroupDto)
                {
                    userOrGroup =
                        Mapper.Map<GroupDto, Lanvolia.WcfClient.Common.Entities.Userrights.UserGroup>((GroupDto)
                            permissionSource);
                }
                else
                {
                    throw new NotImplementedException("Unknown PermissionSource type!");
                }

                result.Add(new NodePermissionEntry
                {
                    Function = nodePermission,
                    IsInherited = responseEntry.IsInherited,
                    UserOrGroup = userOrGroup,
                    ManufacturerOrGroup = Mapper.Map<NodeDto, Lanvolia.WcfClient.Common.Entities.Nodes.Node>(responseEntry.Node),
                    UserNameCreated = responseEntry.UserNameCreated,
                    DateCreated = responseEntry.DateCreated
                });
            }

            return result;
        }

        /// <summary>
        /// Makes a manufacturer's responsible users match its ranking by moving their permissions
        /// between ManufacturerManager and ManufacturerManagerForUndefinedAndLimited.
        /// </summary>
        public void CheckAndCorrectResponsibleUserForManufacturer(Manufacturer manufacturer)
        {
            // A manufacturer without an id is queried and corrected as id 0.
            var manufacturerId = manufacturer.Id.GetValueOrDefault();
            var manufacturerRanking = manufacturer.ManufacturerRanking;

            // Both filters search upwards through the manufacturer tree, so permissions inherited
            // from groups are included, and both ask for resolved users.
            var premiumManufacturerFilterDto = new ManufacturerPermissionFilterDto
            {
                PermissionFilterType = PermissionFilterTypeEnum.SearchWholeTreeUpwards,
                PermissionFunction = ManufacturerPermissionFunctionEnum.ManufacturerManager,
                ResolveUsers = true
            };
            var undefinedAndLimitedManufacturerFilterDto = new ManufacturerPermissionFilterDto
            {
                PermissionFilterType = PermissionFilterTypeEnum.SearchWholeTreeUpwards,
                PermissionFunction = ManufacturerPermissionFunctionEnum.ManufacturerManagerForUndefinedAndLimited,
                ResolveUsers = true
            };
            var request = new ManufacturerPermissionRequestDto
            {
                PermissionFilters = new List<ManufacturerPermissionFilterDto>
                {
                    premiumManufacturerFilterDto,
                    undefinedAndLimitedManufacturerFilterDto
                },
                PermissionTarget = new ManufacturerDto { Id = manufacturerId },
            };
            // One request returns both function groups, and each helper call then picks its own
            // filter out of the response by function.
            var rights = _serviceAccess.GetManufacturerPermissions(request);
            var listOfPremiumManufacturerUsers = GetResponsibleUsersByManufacturerPermissonFunctionFromResponse(rights,
                ManufacturerPermissionFunctionEnum.ManufacturerManager);
            var listOfUndefinedAndLimitedManufacturerUsers = GetResponsibleUsersByManufacturerPermissonFunctionFromResponse(rights,
                ManufacturerPermissionFunctionEnum.ManufacturerManagerForUndefinedAndLimited);

            // The corrections are always written as direct user permissions on this manufacturer,
            // even when the user was found through an inherited group permission.
            CheckAndCorrectResposibleUsers(manufacturerId, manufacturerRanking, listOfPremiumManufacturerUsers,
                listOfUndefinedAndLimitedManufacturerUsers);
        }

        /// <summary>
        /// Returns ManufacturerManager holders plus ManufacturerManagerForUndefinedAndLimited
        /// holders, found through upward searches. Users who hold only the second function are
        /// marked with a leading underscore.
        /// </summary>
        public System.Collections.Generic.List<User> GetResponsibleUserForManufacturer(
            int manufacturerId)
        {
            var premiumManufacturerFilterDto = new ManufacturerPermissionFilterDto
            {
                PermissionFilterType = PermissionFilterTypeEnum.SearchWholeTreeUpwards,
                PermissionFunction = ManufacturerPermissionFunctionEnum.ManufacturerManager,
                ResolveUsers = true
            };
            var undefinedAndLimitedManufacturerFilterDto = new ManufacturerPermissionFilterDto
            {
                PermissionFilterType = PermissionFilterTypeEnum.SearchWholeTreeUpwards,
                PermissionFunction = ManufacturerPermissionFunctionEnum.ManufacturerManagerForUndefinedAndLimited,
                ResolveUsers = true
            };
            var request = new ManufacturerPermissionRequestDto
            {
                PermissionFilters = new List<ManufacturerPermissionFilterDto>
                {
                    premiumManufacturerFilterDto,
                    undefinedAndLimitedManufacturerFilterDto
                },
                PermissionTarget = new ManufacturerDto { Id = manufacturerId },
            };
            var rights = _serviceAccess.GetManufacturerPermissions(request);
            var listOfPremiumManufacturerUsers = GetResponsibleUsersByManufacturerPermissonFunctionFromResponse(rights,
                ManufacturerPermissionFunctionEnum.ManufacturerManager);
            var listOfUndefinedAndLimitedManufacturerUsers = GetResponsibleUsersByManufacturerPermissonFunctionFromResponse(rights,
                ManufacturerPermissionFunctionEnum.ManufacturerManagerForUndefinedAndLimited);
            
            // Example: premium users with ids 1 and 3, limited users with ids 2 and 3. The result
            // is 1, 3, then "_" plus the name of user 2. User 3 keeps its unprefixed premium
            // instance, because the prefixed limited instance is not added. Premium users stay
            // sorted by id and limited-only users are appended after them in their own order.
            foreach (var user in listOfUndefinedAndLimitedManufacturerUsers)
            {
                var containsPremiumUser = listOfPremiumManufacturerUsers.Any(user1 => user1.Id == user.Id);
                // The prefix is applied before the membership check, so it changes every
                // limited-list User object, including ones that are then left out of the result.
                user.UserName = "_" + user.UserName;
                if (!containsPremiumUser)
                {
                    listOfPremiumManufacturerUsers.Add(user);
                }
            }

            return listOfPremiumManufacturerUsers;
        }

        /// <summary>
        /// Selects the single filter entry for the function (Single throws on zero or several
        /// matches), flattens the ResolvedUsers of all its permission entries, and returns unique
        /// users ordered by id. ResolvedUsers is filled only when the request set ResolveUsers.
        /// </summary>
        private static List<User> GetResponsibleUsersByManufacturerPermissonFunctionFromResponse(
            ManufacturerPermissionResponseDto responseDto, ManufacturerPermissionFunctionEnum function)
        {
            var value =
                responseDto.PermissionEntriesByFilter.Single(
                    x => x.Key.PermissionFunction == function).Value.EmptyListIfNull();
            // One user reached through several permission entries, for example directly and
            // through a group, appears more than once here before de-duplication.
            var userList =
                value.SelectMany(n => n.ResolvedUsers.EmptyListIfNull());
            var responsibleUserList = GetUniqueUsersOrderdById(userList);
            return responsibleUserList;
        }

        /// <summary>
        /// Same selection, flattening and de-duplication as the manufacturer variant, applied to a
        /// node permission response.
        /// </summary>
        private static List<User> GetResponsibleUsersByNodePermissonFunctionFromResponse(
            NodePermissionResponseDto responseDto, NodePermissionFunctionEnum function)
        {
            var value =
                responseDto.PermissionEntriesByFilter.Single(
                    x => x.Key.PermissionFunction == function).Value.EmptyListIfNull();
            var userList =
                value.SelectMany(n => n.ResolvedUsers.EmptyListIfNull());
            var responsibleUserList = GetUniqueUsersOrderdById(userList);
            return responsibleUserList;
        }

        /// <summary>
        /// Removes duplicate DTOs by Id, maps the rest to client User objects, and sorts them by
        /// Id. For example, DTO ids 5, 2, 5 give Users 2 and 5.
        /// </summary>
        private static List<User> GetUniqueUsersOrderdById(IEnumerable<UserDto> userList)
        {
            IEnumerable<User> tmp =
                userList.Distinct(u => u.Id).Map<UserDto, User>();

            return tmp.OrderBy(o => o.Id).ToList();
        }

        /// <summary>
        /// Moves each listed user to the function that matches the ranking. Premium moves limited
        /// managers to ManufacturerManager, and any other ranking moves ManufacturerManager holders
        /// to the limited function. Returns true when at least one user was moved.
        /// </summary>
        private bool CheckAndCorrectResposibleUsers(int manufacturerId, ManufacturerRanking manufacturerRanking,
            IEnumerable<User> listOfPremiumManufacturerUsers,
            IEnumerable<User> listOfUndefinedAndLimitedManufacturerUsers)
        {
            var missingRights = false;
            if (manufacturerRanking == ManufacturerRanking.Premium)
            {
                // A user without an id is sent as user 0.
                foreach (var userId in listOfUndefinedAndLimitedManufacturerUsers.Select(
                    _ => _.Id.GetValueOrDefault()))
                {
                    // The create request is sent before the delete, so if the delete throws, the
                    // user keeps both functions instead of losing both; the same order applies in
                    // the other branch.
                    SetManufacturerPermission(manufacturerId, userId,
                        ManufacturerPermissionFunction.ManufacturerManager);
                    DeleteManufacturerPermission(userId, manufacturerId,
                        ManufacturerPermissionFunction.ManufacturerManagerForUndefinedAndLimited);
                    missingRights = true;
                }
            }
            else
            {
                // Every non-Premium ranking, not just one particular value, takes this branch.
                foreach (var userId in listOfPremiumManufacturerUsers.Select(_ => _.Id.GetValueOrDefault()))
                {
                    SetManufacturerPermission(manufacturerId, userId,
                        ManufacturerPermissionFunction.ManufacturerManagerForUndefinedAndLimited);
                    DeleteManufacturerPermission(userId, manufacturerId,
                        ManufacturerPermissionFunction.ManufacturerManager);
                    missingRights = true;
                }
            }
            return missingRights;
        }

        /// <summary>
        /// Expands a set of global functions through the permission resolver. Input values are cast
        /// by numeric value to the WCF enum, and the result is mapped back through Mapper.
        /// </summary>
        public IList<GlobalPermissionFunction> ResolveGlobalPermissions(
            IEnumerable<GlobalPermissionFunction> functions)
        {
            // ToList evaluates the input sequence once, before the resolver sees it.
            var resolvableFunctions =
                functions.Select(entry => (GlobalPermissionFunctionEnum) entry).ToList();
            var list = _permissionResolver.ResolveGlobalPermissions(resolvableFunctions);
            return Mapper.Map<IEnumerable<GlobalPermissionFunctionEnum>, IEnumerable<GlobalPermissionFunction>>(list)
                .ToList();
        }

        /// <summary>
        /// Creates one global permission for the user or group in the tree node. Only the
        /// OriginalItem id is checked; a UserGroup becomes a group source and anything else a user
        /// source.
        /// </summary>
        public void SetGlobalPermission(UserTreeNode user, GlobalPermissionFunction function)
        {
            if (!user.OriginalItem.Id.HasValue)
                throw new Exception("No user or group selected!");

            PermissionSource permissionSource = user.OriginalItem is UserGroup
                ? (PermissionSource) new GroupDto { Id = user.OriginalItem.Id.Value }
                : new UserDto { Id = user.OriginalItem.Id.Value };

            SetGlobalPermissionRequestDto request = new SetGlobalPermissionRequestDto
            {
                PermissionAction = PermissionActionEnum.Create,
                PermissionFunction = (GlobalPermissionFunctionEnum)function,
                PermissionSource = permissionSource
            };

            _serviceAccess.SetGlobalPermission(request);
        }

        /// <summary>
        /// Creates a manufacturer or manufacturer-group permission for a user or group. Only the
        /// user side is checked for an id, and the manufacturer id is passed through as it is.
        /// </summary>
        public void SetManufacturerOrGroupPermission(ManufacturerTreeNode manufacturer, UserTreeNode user,
            ManufacturerPermissionFunction function)
        {
            if (!user.OriginalItem.Id.HasValue)
                throw new Exception("No user or group selected!");

            PermissionSource permissionSource =
                user.OriginalItem is UserGroup
                    ? (PermissionSource)new GroupDto { Id = user.OriginalItem.Id.Value }
                    : new UserDto { Id = user.OriginalItem.Id.Value };

            ManufacturerPermissionTarget permissionTarget =
                manufacturer.OriginalItem is ManufacturerGroup
                    ? (ManufacturerPermissionTarget)new ManufacturerGroupDto { Id = manufacturer.OriginalItem.Id }
                    : new ManufacturerDto { Id = manufacturer.OriginalItem.Id };

            var request = new SetManufacturerPermissionRequestDto
            {
                PermissionAction = PermissionActionEnum.Create,
                PermissionFunction = (ManufacturerPermissionFunctionEnum)function,
                PermissionSource = permissionSource,
                PermissionTarget = permissionTarget
            };

            _serviceAccess.SetManufacturerPermission(request);
        }

        /// <summary>
        /// Id-based create used by CheckAndCorrectResposibleUsers. The source is always a single
        /// user, the target a single manufacturer, and the function is cast by numeric value.
        /// </summary>
        public void SetManufacturerPermission(int manufacturerId, int userId, ManufacturerPermissionFunction function)
        {
            PermissionSource permissionSource = new UserDto { Id = userId };
            ManufacturerPermissionTarget permissionTarget = new ManufacturerDto { Id = manufacturerId };

            var request = new SetManufacturerPermissionRequestDto
            {
                PermissionAction = PermissionActionEnum.Create,
                PermissionFunction = (ManufacturerPermissionFunctionEnum)function,
                PermissionSource = permissionSource,
                PermissionTarget = permissionTarget
            };

            _serviceAccess.SetManufacturerPermission(request);
        }

        /// <summary>
        /// Creates a node permission for a single user by id, with no validation before the request
        /// is sent.
        /// </summary>
        public void SetNodePermission(int nodeId, int userId, NodePermissionFunction function)
        {
            PermissionSource permissionSource = new UserDto { Id = userId };

            var request = new SetNodePermissionRequestDto
            {
                PermissionAction = PermissionActionEnum.Create,
                PermissionFunction = (NodePermissionFunctionEnum)function,
                NodeId = nodeId,
                PermissionSource = permissionSource
            };

            _serviceAccess.SetNodePermission(request);
        }

        /// <summary>
        /// Creates a node permission for the user or group held by the tree node, after checking
        /// that OriginalItem has an id.
        /// </summary>
        public void SetNodePermission(int nodeId, UserTreeNode user, NodePermissionFunction function)
        {
            SetNodePermissionRequestDto request = null;

            if (!user.OriginalItem.Id.HasValue)
                throw new Exception("No user or group selected!");
            // The request is filled in only for a UserGroup or a User, each with its matching
            // source DTO type.
            if (user.OriginalItem is UserGroup)
            {
                request = new SetNodePermissionRequestDto
                {
                    PermissionAction = PermissionActionEnum.Create,
                    PermissionFunction = (NodePermissionFunctionEnum)function,
                    NodeId = nodeId,
                    PermissionSource = new GroupDto { Id = user.OriginalItem.Id.Value }
                };
            }
            else if (user.OriginalItem is User)
            {
                request = new SetNodePermissionRequestDto
                {
                    PermissionAction = PermissionActionEnum.Create,
                    PermissionFunction = (NodePermissionFunctionEnum)function,
                    NodeId = nodeId,
                    PermissionSource = new UserDto { Id = user.OriginalItem.Id.Value }
                };
            }

            _serviceAccess.SetNodePermission(request);
        }
    }
}
