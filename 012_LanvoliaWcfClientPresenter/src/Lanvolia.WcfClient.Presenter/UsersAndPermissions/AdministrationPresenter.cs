/*
 * Drives an administration screen for users, manufacturers, their groups, nodes and the
 * permissions that link them. The presenter reads selections and input from its view and calls
 * group, permission, user, node and company-data services to persist changes. It then updates the
 * view's trees and permission list directly instead of reloading them. OnViewLoaded loads the
 * three models once and hands them to the view, and later edits change those models or the view's
 * collections. Cut and copy store selected nodes in per-tree caches with a mode, and a later paste
 * uses and clears them. Dialogs open by publishing CreateShellEvent requests, and results are read
 * back from the parameter objects after Publish returns.
 */
namespace Lanvolia.WcfClient.Presenter.UsersAndPermissions
{
    #region Namespaces

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Microsoft.Practices.Prism.Events;
    using WcfClient.Common;
    using WcfClient.Common.Entities;
    using WcfClient.Common.Entities.Extensions;
    using WcfClient.Common.Entities.Manufacturers;
    using WcfClient.Common.Entities.Nodes;
    using WcfClient.Common.Entities.Settings;
    using WcfClient.Common.Entities.Userrights;
    using WcfClient.Common.Entities.Users;
    using WcfClient.Common.Enums;
    using WcfClient.Common.Events;
    using WcfClient.Common.Events.Manufacturers;
    using WcfClient.Common.Events.Users;
    using WcfClient.Common.Interfaces;
    using WcfClient.Common.Parameters;
    using WcfClient.Common.UI;
    using Interfaces.General;
    using Properties;
    using WcfClient.Business.Interfaces;
    using WcfClient.Presenter.Common;

    #endregion

    /// <summary>
    /// Holds two separate clipboards, one for users and one for manufacturers, each a node cache
    /// plus a CopyPasteMode. It recomputes button enablement from the current selections in
    /// UpdateViewButtons, which both paste methods call at their end.
    /// </summary>
    public class AdministrationPresenter : SessionPresenter<IAdministrationView>, IAdministrationPresenter
    {
        #region Constants and Fields

        /// <summary>
        /// Nodes captured by the last user cut or copy. Each cut or copy replaces them, and the end
        /// of a paste clears them, so one cut or copy supports a single paste.
        /// </summary>
        private readonly List<UserTreeNode> _cachedUserOrGroupNodes = new List<UserTreeNode>();

        /// <summary>
        /// Manufacturer-tree counterpart of the user node cache, with the same replace-on-cut/copy
        /// and clear-after-paste rule.
        /// </summary>
        private readonly List<ManufacturerTreeNode> _cachedManufacturerOrGroupNodes = new List<ManufacturerTreeNode>();

        /// <summary>
        /// Source of the logged-in user: custom settings, permission checks and the user name
        /// stamped on new permission entries.
        /// </summary>
        private readonly IApplicationContextProvider _applicationContextProvider;

        /// <summary>
        /// Publishes the CreateShellEvent requests for every dialog; selection results come back on
        /// SessionEventAggregator instead.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        private readonly IGroupService _groupService;

        private readonly IManufacturerCompanyDataService _manufacturerCompanyDataService;

        private readonly IManufacturerGroupService _manufacturerGroupService;

        private readonly INodeService _nodeService;

        private readonly IPermissionService _permissionService;

        private readonly IUserService _userService;

        private readonly IUserSettings _userSettings;

        /// <summary>
        /// Loaded in OnViewLoaded and handed to View.UsersAndGroups; pasted users are added to this
        /// model under the target group.
        /// </summary>
        private UserAndGroupsTree _userAndGroupsTree;

        /// <summary>
        /// Loaded in OnViewLoaded, handed to the view, and also the source that
        /// FilterByManufacturerRanking filters.
        /// </summary>
        private ManufacturerAndGroupsTree _manufacturerAndGroupsTree;

        /// <summary>
        /// Set by CutCurrentUserTreeNodes or CopyCurrentUserTreeNodes and read only by
        /// PasteCopiedUserTreeNodes, which uses it to decide whether pasted users leave their old
        /// groups.
        /// </summary>
        private CopyPasteMode _userCopyPasteMode;

        private CopyPasteMode _manufacturerCopyPasteMode;

        /// <summary>
        /// Loaded with the other models in OnViewLoaded and only passed on to the view.
        /// </summary>
        private List<Node> _nodeTree;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Only stores the dependencies and passes the context provider and message service to the
        /// base; no data is loaded until OnViewLoaded runs.
        /// </summary>
        public AdministrationPresenter(IApplicationContextProvider applicationContextProvider, IEventAggregator eventAggregator, IGroupService groupService, IManufacturerCompanyDataService manufacturerCompanyDataService, IManufacturerGroupService manufacturerGroupService, INodeService nodeService, IPermissionService permissionService, IShowMessage showMessage, IUserService userService, IUserSettings userSettings)
            : base(applicationContextProvider, showMessage)
        {
            this._userService = userService;
            this._userSettings = userSettings;
            this._permissionService = permissionService;
            this._nodeService = nodeService;
            this._groupService = groupService;
            this._manufacturerGroupService = manufacturerGroupService;
            this._manufacturerCompanyDataService = manufacturerCompanyDataService;
            this._applicationContextProvider = applicationContextProvider;
            this._eventAggregator = eventAggregator;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Read through the application context on each access, so it reflects the logged-in user's
        /// current configuration data.
        /// </summary>
        public CustomUserSettings CurrentUserSettings
        {
            get { return this._applicationContextProvider.User.ConfigData.Custom; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Shows permissions only for a single selection. No selection or several selected nodes
        /// clear the list, and a null result from the service leaves the previous list on screen.
        /// </summary>
        public void ShowPermissionsForUserOrGroup()
        {
            if (this.View.SelectedUsersOrGroups == null || this.View.SelectedUsersOrGroups.Count != 1)
            {
                this.View.Permissions = new BindingList<PermissionBaseItem>();
                return;
            }

            var permissions = this._permissionService.GetAllUserPermissions(this.View.SelectedUsersOrGroups[0]);

            if (permissions != null)
            {
                this.View.Permissions = new BindingList<PermissionBaseItem>(permissions);
            }
        }

        /// <summary>
        /// Same single-selection rule as the user variant: zero or several selected nodes clear the
        /// list, and a null service result keeps the old one.
        /// </summary>
        public void ShowPermissionsForManufacturerOrGroup()
        {
            if (this.View.SelectedManufacturersOrGroups == null || this.View.SelectedManufacturersOrGroups.Count != 1)
            {
                this.View.Permissions = new BindingList<PermissionBaseItem>();
                return;
            }

            var permissions = this._permissionService.GetAllManufacturerPermissions(this.View.SelectedManufacturersOrGroups[0]);

            if (permissions != null)
            {
                this.View.Permissions = new BindingList<PermissionBaseItem>(permissions);
            }
        }

        /// <summary>
        /// Unlike the user and manufacturer variants, a missing node selection returns without
        /// clearing the permission list, so the previous list stays visible.
        /// </summary>
        public void ShowPermissionsForNodes()
        {
            if (this.View.SelectedNode == null)
            {
                return;
            }

            var permissions = this._permissionService.GetAllNodePermissions(this.View.SelectedNode);

            if (permissions != null)
            {
                this.View.Permissions = new BindingList<PermissionBaseItem>(permissions);
            }
        }

        /// <summary>
        /// Looks up the sources and targets of the selected permission function by its exact
        /// runtime type. Because GetType equality is used, a subclass of one of the three types
        /// matches no branch. An unmatched type leaves permissions null, so the view keeps its
        /// current list.
        /// </summary>
        public void ShowUserOrGroupForPermission()
        {
            var selectedSourcePermission = this.View.SelectedSourcePermission;
            // A permission must be selected, since GetType is called on it directly.
            var selectedSourcePermissionType = selectedSourcePermission.GetType();
            List<PermissionBaseItem> permissions = null;

            if (selectedSourcePermissionType == typeof(GlobalPermissionFunction))
            {
                permissions = this._permissionService.GetPermissionSourcesAndTargetsForGlobalPermission((GlobalPermissionFunction)selectedSourcePermission).Cast<PermissionBaseItem>().ToList();
            }
            else if (selectedSourcePermissionType == typeof(ManufacturerPermissionFunction))
            {
                permissions = this._permissionService.GetPermissionSourcesAndTargetsForManufacturerPermission((ManufacturerPermissionFunction)selectedSourcePermission).Cast<PermissionBaseItem>().ToList();
            }
            else if (selectedSourcePermissionType == typeof(NodePermissionFunction))
            {
                permissions = this._permissionService.GetPermissionSourcesAndTargetsForNodePermission((NodePermissionFunction)selectedSourcePermission).Cast<PermissionBaseItem>().ToList();
            }

            if (permissions != null)
            {
                this.View.Permissions = new BindingList<PermissionBaseItem>(permissions);
            }
        }

        /// <summary>
        /// Users without an id are ignored. The service call comes first, so if it throws, the
        /// local IsDeactivated flag is left unchanged.
        /// </summary>
        public void DeactivateUser(User user)
        {
            if (!user.Id.HasValue)
            {
                return;
            }

            this._userService.DeactivateUserWithUserId(user.Id.Value);
            user.IsDeactivated = true;
        }

        /// <summary>
        /// Mirrors DeactivateUser: the flag becomes false only after the service call returns.
        /// </summary>
        public void ReactivateUser(User user)
        {
            if (!user.Id.HasValue)
            {
                return;
            }

            this._userService.ReactivateUserWithUserId(user.Id.Value);
            user.IsDeactivated = false;
        }

        public void ShowContactDataForUser(User user)
        {
            // Opens the user detail shell for this one user, starting read-only, with
            // AllowSwitchEditMode letting the shell switch into editing.
            this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = this.View.CurrentSessionId, ShellName = ShellCreatorNames.UserDetail, Parameter = new PersonWithContactDataParameter { CallingForm = this.View.ParentFormOrSelf, ListOfUser = new List<User> { user }, EditMode = false, AllowSwitchEditMode = true } });
        }

        /// <summary>
        /// Builds a new tree from the loaded manufacturer model. Every group node is kept, and a
        /// manufacturer node is kept only when its ranking equals filterRanking. For example,
        /// groups G1 and G2 plus manufacturers ranked A, B and A, filtered by A, yield G1, G2 and
        /// the two A manufacturers. Any node that is not a ManufacturerGroup is cast to
        /// Manufacturer.
        /// </summary>
        public void FilterByManufacturerRanking(ManufacturerRanking filterRanking)
        {
            var filteredManufacturerAndGroupTree = new ManufacturerAndGroupsTree();

            foreach (var node in this._manufacturerAndGroupsTree.Where(node => node.OriginalItem is ManufacturerGroup || ((Manufacturer)node.OriginalItem).ManufacturerRanking == filterRanking))
            {
                filteredManufacturerAndGroupTree.Add(node);
            }

            this.View.SetFilteredManufacturerTree(filteredManufacturerAndGroupTree);
        }

        public void ShowSelectUserShell()
        {
            // The handler is attached just before the Publish call and detached right after it.
            // Only a UsersSelectedEvent raised on the session aggregator while the select-user
            // request is being published reaches UsersSelected.
            this.SessionEventAggregator.GetEvent<UsersSelectedEvent>().Subscribe(this.UsersSelected);
            this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = this.View.CurrentSessionId, ShellName = ShellCreatorNames.SelectUserShell, Parameter = this.CreateSelectUserParameter() });
            this.SessionEventAggregator.GetEvent<UsersSelectedEvent>().Unsubscribe(this.UsersSelected);
        }

        /// <summary>
        /// Removes each selected user or group from its parent group through the service and the
        /// view. Nodes without an item, an id or a parent id are skipped, so top-level nodes are
        /// left untouched.
        /// </summary>
        public void RemoveUsers()
        {
            if (this.View.SelectedUsersOrGroups == null || this.View.SelectedUsersOrGroups.Count == 0)
            {
                return;
            }

            foreach (var node in this.View.SelectedUsersOrGroups.Where(node => node.OriginalItem != null && node.Id.HasValue && node.ParentId.HasValue))
            {
                this._groupService.RemoveUserFromGroup(node.OriginalItem.Id.Value, node.ParentId.Value);
                this.View.RemoveUserOrGroupFromCurrentGroup(node);

                // If View.UsersAndGroups no longer holds a node with the same item type and item
                // id, the node is re-added with no parent. This keeps the item visible at top
                // level after it leaves its last group.
                if (!this.View.UsersAndGroups.Any(u => u.OriginalItem.GetType() == node.OriginalItem.GetType() && u.OriginalItemId == node.OriginalItemId))
                {
                    node.ParentId = null;
                    this.View.UsersAndGroups.Add(node);
                }
            }
        }

        /// <summary>
        /// Deletes the single selected group through the service, then removes it from the view.
        /// The selected item is cast to UserGroup, so it must be a group.
        /// </summary>
        public void RemoveUserGroup()
        {
            if (this.View.SelectedUsersOrGroups == null || this.View.SelectedUsersOrGroups.Count != 1)
            {
                return;
            }

            this._groupService.DeleteUserGroup((UserGroup)this.View.SelectedUsersOrGroups[0].OriginalItem);
            this.View.RemoveUserOrGroupFromCurrentGroup(this.View.SelectedUsersOrGroups[0]);
        }

        /// <summary>
        /// Same steps as RemoveUsers for the manufacturer tree. An item is re-added at top level
        /// when the view no longer holds a node with its type and id.
        /// </summary>
        public void RemoveManufacturers()
        {
            if (this.View.SelectedManufacturersOrGroups == null || this.View.SelectedManufacturersOrGroups.Count == 0)
            {
                return;
            }

            foreach (var node in this.View.SelectedManufacturersOrGroups.Where(node => node.OriginalItem != null && node.Id.HasValue && node.ParentId.HasValue))
            {
                this._manufacturerGroupService.RemoveManufacturerFromGroup(node.OriginalItem.Id.Value, node.ParentId.Value);
                this.View.RemoveManufacturerOrGroupFromCurrentGroup(node);

                if (!this.View.ManufacturerAndGroups.Any(m => m.OriginalItem.GetType() == node.OriginalItem.GetType() && m.OriginalItemId == node.OriginalItemId))
                {
                    node.ParentId = null;
                    this.View.ManufacturerAndGroups.Add(node);
                }
            }
        }

        /// <summary>
        /// Deletes exactly one selected manufacturer group, casting its item to ManufacturerGroup,
        /// then removes it from the view.
        /// </summary>
        public void RemoveManufacturerGroup()
        {
            if (this.View.SelectedManufacturersOrGroups == null || this.View.SelectedManufacturersOrGroups.Count != 1)
            {
                return;
            }

            this._manufacturerGroupService.DeleteManufacturerGroup((ManufacturerGroup)this.View.SelectedManufacturersOrGroups[0].OriginalItem);
            this.View.RemoveManufacturerOrGroupFromCurrentGroup(this.View.SelectedManufacturersOrGroups[0]);
        }

        /// <summary>
        /// Asks for a name through the input shell and reads the result back from the same
        /// parameter object after Publish returns. The textbox starts as an empty string, so the
        /// method stops only if the shell set it to null; an empty name is still saved.
        /// </summary>
        public void AddNewUserGroup()
        {
            var parameter = new InputShellParameter { CallingForm = this.View.ParentFormOrSelf, InputShellLabel = StringResources.LID_GroupName, InputShellTextboxValue = string.Empty, InputShellTitle = StringResources.LID_CreateNewGroup };
            this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = this.View.CurrentSessionId, ShellName = ShellCreatorNames.InputShell, Parameter = parameter });

            if (parameter.InputShellTextboxValue == null)
            {
                return;
            }

            // The new group becomes a child of the first selected node's item, so at least one
            // node must be selected.
            var newGroup = new UserGroup { GroupName = parameter.InputShellTextboxValue, ParentGroupId = this.View.SelectedUsersOrGroups[0].OriginalItemId };
            // The group is saved through the service before it is added to the view's tree.
            this._groupService.SaveUserGroup(newGroup);
            this.View.UsersAndGroups.Add(newGroup);
        }

        /// <summary>
        /// Manufacturer counterpart of AddNewUserGroup, with the same null check and the same
        /// choice of parent: the first selected node's item id.
        /// </summary>
        public void AddNewManufacturerGroup()
        {
            var parameter = new InputShellParameter { CallingForm = this.View.ParentFormOrSelf, InputShellLabel = StringResources.LID_GroupName, InputShellTextboxValue = string.Empty, InputShellTitle = StringResources.LID_CreateNewGroup };
            this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = this.View.CurrentSessionId, ShellName = ShellCreatorNames.InputShell, Parameter = parameter });

            if (parameter.InputShellTextboxValue == null)
            {
                return;
            }

            var newGroup = new ManufacturerGroup { ManufacturerGroupName = parameter.InputShellTextboxValue, ParentGroupId = this.View.SelectedManufacturersOrGroups[0].OriginalItemId };
            this._manufacturerGroupService.SaveManufacturerGroup(newGroup);
            this.View.ManufacturerAndGroups.Add(newGroup);
        }

        /// <summary>
        /// Only records the selection and the cut mode; nothing leaves the tree until a paste adds
        /// at least one user.
        /// </summary>
        public void CutCurrentUserTreeNodes()
        {
            this._cachedUserOrGroupNodes.Clear();
            this._cachedUserOrGroupNodes.AddRange(this.View.SelectedUsersOrGroups);
            this._userCopyPasteMode = CopyPasteMode.CutEntity;
        }

        /// <summary>
        /// Records the selection for a paste that adds users without removing them from their
        /// current groups.
        /// </summary>
        public void CopyCurrentUserTreeNodes()
        {
            this._cachedUserOrGroupNodes.Clear();
            this._cachedUserOrGroupNodes.AddRange(this.View.SelectedUsersOrGroups);
            this._userCopyPasteMode = CopyPasteMode.CopyEntity;
        }

        /// <summary>
        /// Pastes the cached nodes into the single selected group. Users are added by id through
        /// the service, which returns the ones it accepted; a group is moved by re-parenting it.
        /// Whatever the outcome, the cache is cleared at the end and the buttons are refreshed.
        /// </summary>
        public void PasteCopiedUserTreeNodes()
        {
            if (this._cachedUserOrGroupNodes.Count <= 0 || this.View.SelectedUsersOrGroups == null || this.View.SelectedUsersOrGroups.Count != 1)
            {
                return;
            }

            // Every cached node must carry an item id. The first cached node's type decides
            // whether the whole cache is treated as users or as a group.
            var userIds = this._cachedUserOrGroupNodes.Select(node => node.OriginalItemId.Value).ToList();
            List<User> successfullyAddedUsers = null;

            if (this._cachedUserOrGroupNodes[0].OriginalItem is User)
            {
                // The target of the add is the selected group's item id.
                successfullyAddedUsers = this._groupService.TryAddUsersToGroupAndReturnSuccessfullyAddedUsers(this.View.SelectedUsersOrGroups[0].OriginalItemId.Value, userIds);
                this.View.ExpandSelectedUserGroup();

                // In cut mode, and only when the service added at least one user, cut nodes are
                // taken out of their old groups. The filter below does not consult which users
                // were returned.
                if (this._userCopyPasteMode == CopyPasteMode.CutEntity && successfullyAddedUsers.Count > 0)
                {
                    // Remove cut users from tree
                    foreach (var node in this._cachedUserOrGroupNodes.Where(node => node.ParentId.HasValue && node.OriginalItemId.HasValue && this._cachedUserOrGroupNodes.Where(u => u.OriginalItemId.Value == node.OriginalItemId.Value).All(u => u.ParentId != this.View.SelectedUsersOrGroups[0].OriginalItemId.Value)))
                    {
                        // A node leaves its old group only when no cached node for the same user
                        // already sits under the target group. Example: user 7 is cut from groups
                        // 3 and 5 and pasted into 5. Both cached nodes share id 7 and one has
                        // ParentId 5, so the node under 3 is kept as well.
                        this._groupService.RemoveUserFromGroup(node.OriginalItemId.Value, node.ParentId.Value);
                        this.View.RemoveUserOrGroupFromCurrentGroup(node);
                    }

                    // Remove all other cut users (they were already in the tree)
                    foreach (var node in this._cachedUserOrGroupNodes.Where(node => !node.ParentId.HasValue))
                    {
                        // Cut nodes without a parent are top-level entries, so they are only
                        // removed from the view; there is no group membership to delete.
                        this.View.RemoveUserOrGroupFromCurrentGroup(node);
                    }
                }
            }
            else
            {
                // Only the first cached node is handled here. It is re-parented to the selected
                // node's Id, not its OriginalItemId, on both the node and the group item, and the
                // group is then saved.
                this._cachedUserOrGroupNodes[0].ParentId = this.View.SelectedUsersOrGroups[0].Id;
                ((UserGroup)this._cachedUserOrGroupNodes[0].OriginalItem).ParentGroupId = this.View.SelectedUsersOrGroups[0].Id;
                this._groupService.SaveUserGroup((UserGroup)this._cachedUserOrGroupNodes[0].OriginalItem);
                this.View.ExpandSelectedUserGroup();
            }

            // Add and update tree model
            if (successfullyAddedUsers != null && successfullyAddedUsers.Count > 0)
            {
                // Accepted users are inserted into the loaded user model under the target group's
                // item id.
                successfullyAddedUsers.ForEach(usr => this._userAndGroupsTree.Add(usr, this.View.SelectedUsersOrGroups[0].OriginalItemId));
            }
            else if (successfullyAddedUsers == null)
            {
                // A null list means the group branch ran, so the moved group node is added under
                // the current group. An empty list from the user branch adds nothing.
                this.View.AddNodeToCurrentUserGroup(this._cachedUserOrGroupNodes[0]);
            }

            // Clearing here means a copy can be pasted only once. With the cache empty,
            // UpdateViewButtons turns the paste button off.
            this._cachedUserOrGroupNodes.Clear();
            this.UpdateViewButtons();
        }

        /// <summary>
        /// Manufacturer counterpart of the user cut: it replaces the manufacturer cache and sets
        /// cut mode, but changes nothing in the tree yet.
        /// </summary>
        public void CutCurrentManufacturerTreeNodes()
        {
            this._cachedManufacturerOrGroupNodes.Clear();
            this._cachedManufacturerOrGroupNodes.AddRange(this.View.SelectedManufacturersOrGroups);
            this._manufacturerCopyPasteMode = CopyPasteMode.CutEntity;
        }

        /// <summary>
        /// Prefills the input with the first selected item's current text. The group check comes
        /// after the shell closes, so the shell is shown even when a user is selected. Only a
        /// UserGroup with a non-null result is renamed and saved.
        /// </summary>
        public void RenameUserGroup()
        {
            var parameter = new InputShellParameter { CallingForm = this.View.ParentFormOrSelf, InputShellLabel = StringResources.LID_GroupName, InputShellTextboxValue = this.View.SelectedUsersOrGroups[0].OriginalItem.Text, InputShellTitle = StringResources.LID_RenameGroup };
            this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = this.View.CurrentSessionId, ShellName = ShellCreatorNames.InputShell, Parameter = parameter });

            if (!(this.View.SelectedUsersOrGroups[0].OriginalItem is UserGroup) || parameter.InputShellTextboxValue == null)
            {
                return;
            }

            var group = this.View.SelectedUsersOrGroups[0].OriginalItem as UserGroup;
            // The group object held by the selected node is changed in place before it is saved.
            group.GroupName = parameter.InputShellTextboxValue;
            this._groupService.SaveUserGroup(group);
        }

        /// <summary>
        /// Manufacturer counterpart of RenameUserGroup: the dialog opens first, and only a
        /// ManufacturerGroup with a non-null result is renamed and saved.
        /// </summary>
        public void RenameManufacturerGroup()
        {
            var parameter = new InputShellParameter { CallingForm = this.View.ParentFormOrSelf, InputShellLabel = StringResources.LID_GroupName, InputShellTextboxValue = this.View.SelectedManufacturersOrGroups[0].OriginalItem.Text, InputShellTitle = StringResources.LID_RenameGroup };
            this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = this.View.CurrentSessionId, ShellName = ShellCreatorNames.InputShell, Parameter = parameter });

            if (!(this.View.SelectedManufacturersOrGroups[0].OriginalItem is ManufacturerGroup) || parameter.InputShellTextboxValue == null)
            {
                return;
            }

            var group = this.View.SelectedManufacturersOrGroups[0].OriginalItem as ManufacturerGroup;
            group.ManufacturerGroupName = parameter.InputShellTextboxValue;
            this._manufacturerGroupService.SaveManufacturerGroup(group);
        }

        /// <summary>
        /// Acts only when exactly one permission is selected. It passes the runtime type of that
        /// permission's manufacturer-or-group item together with the id.
        /// </summary>
        public void SelectManufacturersForPermission(int manufacturerId)
        {
            if (this.View.SelectedPermissions.Count == 1)
            {
                this.View.SelectManufacturerById(manufacturerId, this.View.SelectedPermissions[0].ManufacturerOrGroup.GetType());
            }
        }

        public void SelectNodesForPermission(int nodeId)
        {
            this.View.SelectNodeById(nodeId);
        }

        public void SelectUsersForPermission(int userId, IBaseItem item)
        {
            this.View.SelectUserById(userId, item);
        }

        public void EnableDeletePermissionButton(bool enable)
        {
            this.View.EnableDeletePermissionButton(enable);
        }

        /// <summary>
        /// Both nodes must exist and carry an item id. After the service stores the permission, a
        /// local entry stamped with the current time and the logged-in user's name is added to the
        /// view's list; the list is not reloaded.
        /// </summary>
        public void AddNewManufacturerPermission(ManufacturerPermissionFunction function, UserTreeNode user, ManufacturerTreeNode manufacturer)
        {
            if ((manufacturer == null || !manufacturer.OriginalItemId.HasValue) || (user == null || !user.OriginalItemId.HasValue))
            {
                return;
            }

            this._permissionService.SetManufacturerOrGroupPermission(manufacturer, user, function);

            var permission = new ManufacturerPermissionEntry { Function = function, UserOrGroup = user.OriginalItem, ManufacturerOrGroup = manufacturer.OriginalItem, DateCreated = DateTime.Now, UserNameCreated = this._applicationContextProvider.User.LoggedInUser.UserName };
            this.View.Permissions.Add(permission);
        }

        /// <summary>
        /// Same pattern as the manufacturer variant. The node is passed by its Id and stored in the
        /// entry's ManufacturerOrGroup property.
        /// </summary>
        public void AddNewNodePermission(NodePermissionFunction function, UserTreeNode user, Node selectedNode)
        {
            if ((selectedNode == null || !selectedNode.Id.HasValue) || (user == null || !user.OriginalItemId.HasValue))
            {
                return;
            }

            this._permissionService.SetNodePermission(selectedNode.Id.Value, user, function);

            var permission = new NodePermissionEntry { Function = function, UserOrGroup = user.OriginalItem, ManufacturerOrGroup = selectedNode, DateCreated = DateTime.Now, UserNameCreated = this._applicationContextProvider.User.LoggedInUser.UserName };
            this.View.Permissions.Add(permission);
        }

        /// <summary>
        /// Needs only a user or group with an item id, since a global entry has no manufacturer or
        /// node part.
        /// </summary>
        public void AddNewGlobalPermission(GlobalPermissionFunction function, UserTreeNode user)
        {
            if (user == null || !user.OriginalItemId.HasValue)
            {
                return;
            }

            this._permissionService.SetGlobalPermission(user, function);

            var permission = new GlobalPermissionEntry { Function = function, UserOrGroup = user.OriginalItem, DateCreated = DateTime.Now, UserNameCreated = this._applicationContextProvider.User.LoggedInUser.UserName };
            this.View.Permissions.Add(permission);
        }

        /// <summary>
        /// Asks for confirmation, listing the function names of all selected permissions; declining
        /// deletes nothing.
        /// </summary>
        public void DeletePermission()
        {
            if (!this.View.AskIfPermissionShouldReallyBeDeleted((this.View.SelectedPermissions.Select(p => p.Function.ToString()).ToList())))
            {
                return;
            }

            foreach (var permission in this.View.SelectedPermissions)
            {
                // Dispatch uses exact runtime types. An entry of any other type is sent to no
                // service but is still removed from the view's list below.
                if (permission.GetType() == typeof(NodePermissionEntry))
                {
                    this._permissionService.DeleteNodePermission(permission);
                }
                else if (permission.GetType() == typeof(ManufacturerPermissionEntry))
                {
                    this._permissionService.DeleteManufacturerPermission(permission);
                }
                else if (permission.GetType() == typeof(GlobalPermissionEntry))
                {
                    this._permissionService.DeleteGlobalPermission(permission);
                }

                this.View.Permissions.Remove(permission);
            }
        }

        /// <summary>
        /// Fills the manufacturer cache for a paste that adds manufacturers without removing them
        /// from their current groups.
        /// </summary>
        public void CopyCurrentManufacturerTreeNodes()
        {
            this._cachedManufacturerOrGroupNodes.Clear();
            this._cachedManufacturerOrGroupNodes.AddRange(this.View.SelectedManufacturersOrGroups);
            this._manufacturerCopyPasteMode = CopyPasteMode.CopyEntity;
        }

        /// <summary>
        /// Manufacturer counterpart of PasteCopiedUserTreeNodes. The first cached node decides
        /// between adding manufacturers by id and re-parenting one group, and the cache is cleared
        /// at the end.
        /// </summary>
        public void PasteCopiedManufacturerTreeNode()
        {
            if (this._cachedManufacturerOrGroupNodes.Count <= 0 || this.View.SelectedManufacturersOrGroups == null || this.View.SelectedManufacturersOrGroups.Count != 1)
            {
                return;
            }

            var manufacturerIds = this._cachedManufacturerOrGroupNodes.Select(node => node.OriginalItemId.Value).ToList();
            List<Manufacturer> successfullyAddedManufacturers = null;

            if (this._cachedManufacturerOrGroupNodes[0].OriginalItem is Manufacturer)
            {
                successfullyAddedManufacturers = this._manufacturerGroupService.TryAddManufacturersToManufacturerGroupAndReturnSuccessfullyAddedManufacturers(this.View.SelectedManufacturersOrGroups[0].OriginalItemId.Value, manufacturerIds);
                this.View.ExpandSelectedManufacturerGroup();

                if (this._manufacturerCopyPasteMode == CopyPasteMode.CutEntity && successfullyAddedManufacturers.Count > 0)
                {
                    // Remove cut manufacturers from tree
                    foreach (var node in this._cachedManufacturerOrGroupNodes.Where(node => node.ParentId.HasValue && node.OriginalItemId.HasValue && this._cachedManufacturerOrGroupNodes.Where(m => m.OriginalItemId.Value == node.OriginalItemId.Value).All(m => m.ParentId != this.View.SelectedManufacturersOrGroups[0].OriginalItemId.Value)))
                    {
                        // A cut manufacturer leaves its old group only when no cached node for the
                        // same manufacturer already sits under the target group. Top-level cut
                        // nodes are then only removed from the view.
                        this._manufacturerGroupService.RemoveManufacturerFromGroup(node.OriginalItemId.Value, node.ParentId.Value);
                        this.View.RemoveManufacturerOrGroupFromCurrentGroup(node);
                    }

                    // Remove all other cut manufacturers (they were already in the tree)
                    foreach (var node in this._cachedManufacturerOrGroupNodes.Where(node => !node.ParentId.HasValue))
                    {
                        this.View.RemoveManufacturerOrGroupFromCurrentGroup(node);
                    }
                }
            }
            else
            {
                // Re-parents to the target node's Id on both the node and the group, as in the
                // user paste, then saves the group.
                this._cachedManufacturerOrGroupNodes[0].ParentId = this.View.SelectedManufacturersOrGroups[0].Id;
                ((ManufacturerGroup)this._cachedManufacturerOrGroupNodes[0].OriginalItem).ParentGroupId = this.View.SelectedManufacturersOrGroups[0].Id;
                this._manufacturerGroupService.SaveManufacturerGroup((ManufacturerGroup)this._cachedManufacturerOrGroupNodes[0].OriginalItem);
                this.View.ExpandSelectedManufacturerGroup();
            }

            // Add and update tree model
            if (successfullyAddedManufacturers != null && successfullyAddedManufacturers.Count > 0)
            {
                successfullyAddedManufacturers.ForEach(manu => this._manufacturerAndGroupsTree.Add(manu, this.View.SelectedManufacturersOrGroups[0].OriginalItemId));
            }
            else if (successfullyAddedManufacturers == null)
            {
                // Reached only from the group branch; an empty list from the manufacturer branch
                // adds nothing.
                this.View.AddNodeToCurrentManufacturerGroup(this._cachedManufacturerOrGroupNodes[0]);
            }

            this._cachedManufacturerOrGroupNodes.Clear();
            this.UpdateViewButtons();
        }

        /// <summary>
        /// Recomputes every button from the current selections. The user section runs first. When a
        /// manufacturer selection exists, the manufacturer section sets the three permission
        /// buttons again, and its values are the ones that remain.
        /// </summary>
        public void UpdateViewButtons()
        {
            // User Or Group
            if (this.View.SelectedUsersOrGroups != null)
            {
                User user = null;
                // True when no selected node is a user group. This includes an empty selection,
                // because Any is false on an empty list.
                var isInUserOrUsersPath = !this.View.SelectedUsersOrGroups.Any(n => n.OriginalItem is UserGroup);

                if (this.View.SelectedUsersOrGroups != null && this.View.SelectedUsersOrGroups.Count == 1 && isInUserOrUsersPath)
                {
                    user = this.View.SelectedUsersOrGroups[0].OriginalItem as User;
                }

                // isUser is true only when exactly one node is selected and it is not a User. It
                // gates group actions such as add, rename, remove and paste.
                bool isUser = this.View.SelectedUsersOrGroups != null && !this.View.SelectedUsersOrGroups.Any(n => n.OriginalItem is User) && this.View.SelectedUsersOrGroups.Count == 1;

                // Email needs no selected groups, at least one selected node, and the logged-in
                // user's SendEMailTo global permission.
                this.View.EnableSendEmailButton(isInUserOrUsersPath && this.View.SelectedUsersOrGroups.Count > 0 && this._applicationContextProvider.User.HasPermission(GlobalPermissionFunction.SendEMailTo));
                this.View.EnableUserGroupAddButton(isUser);
                this.View.EnableUserGroupRenameButton(isUser);
                this.View.EnableUserGroupRemoveButton(isUser && !this.View.SelectedUserOrGroupHasChildren);
                // Paste also requires that the target's item id is not in the cache, so a cut or
                // copied group cannot be pasted into itself.
                this.View.EnableUserPasteButton(this._cachedUserOrGroupNodes != null && this._cachedUserOrGroupNodes.Count > 0 && isUser && !this._cachedUserOrGroupNodes.Any(u => u.OriginalItemId == this.View.SelectedUsersOrGroups[0].OriginalItemId));
                this.View.EnableUserSelectAndInsertButton(isUser);
                this.View.EnableUserCopyButton(isInUserOrUsersPath && this.View.SelectedUsersOrGroups.Count > 0);
                // The single-pipe OR evaluates both sides. Cut is enabled for a non-empty
                // selection without groups, or for one selected node that is not a User.
                this.View.EnableUserCutButton((isInUserOrUsersPath && this.View.SelectedUsersOrGroups.Count > 0) | isUser);
                // Remove needs the first selected node to have a parent id, meaning it sits inside
                // a group.
                this.View.EnableUserRemoveButton(isInUserOrUsersPath && this.View.SelectedUsersOrGroups != null && this.View.SelectedUsersOrGroups.Count > 0 && this.View.SelectedUsersOrGroups[0].ParentId.HasValue);
                this.View.EnableActivateUserButton(isInUserOrUsersPath && user != null);
                // With exactly one selected node, all three permission buttons are enabled, and
                // for a user the activate button's checked state follows IsDeactivated.
                if (this.View.SelectedUsersOrGroups != null && this.View.SelectedUsersOrGroups.Count == 1)
                {
                    // Enable the related permission buttons
                    this.View.EnableGlobalPermissionsButton(true);
                    this.View.EnableManufacturerPermissionsButton(true);
                    this.View.EnableNodePermissionsButton(true);

                    if (user != null)
                    {
                        this.View.CheckActivateUserButton(user.IsDeactivated);
                    }
                }
                else
                {
                    // Disable the related permission buttons since multiple users are selected
                    this.View.EnableGlobalPermissionsButton(false);
                    this.View.EnableManufacturerPermissionsButton(false);
                    this.View.EnableNodePermissionsButton(false);
                }
            }

            // Manufacturer Or Group
            if (this.View.SelectedManufacturersOrGroups == null)
            {
                return;
            }

            UserTreeNode selectedUser = null;

            if (this.View.SelectedUsersOrGroups != null && this.View.SelectedUsersOrGroups.Count == 1)
            {
                selectedUser = this.View.SelectedUsersOrGroups[0];
            }

            // As with users, this is true for an empty selection. The copy button below has no
            // count check, so it is enabled with nothing selected.
            var isInManufacturersOrManufacturersPath = !this.View.SelectedManufacturersOrGroups.Any(n => n.OriginalItem is ManufacturerGroup);
            // True only when exactly one node is selected and it is not a Manufacturer.
            var isManufacturerGroup = this.View.SelectedManufacturersOrGroups != null && !this.View.SelectedManufacturersOrGroups.Any(n => n.OriginalItem is Manufacturer) && this.View.SelectedManufacturersOrGroups.Count == 1;

            this.View.EnableManufacturerGroupAddButton(isManufacturerGroup);
            this.View.EnableManufacturerGroupRenameButton(isManufacturerGroup);
            this.View.EnableManufacturerGroupRemoveButton(isManufacturerGroup && !this.View.SelectedManufacturerOrGroupHasChildren);
            this.View.EnableManufacturerPasteButton(this._cachedManufacturerOrGroupNodes != null && this._cachedManufacturerOrGroupNodes.Count > 0 && isManufacturerGroup && !this._cachedManufacturerOrGroupNodes.Any(u => u.OriginalItemId == this.View.SelectedManufacturersOrGroups[0].OriginalItemId));
            this.View.EnableManufacturerSelectAndInsertButton(isManufacturerGroup);
            this.View.EnableManufacturerCopyButton(isInManufacturersOrManufacturersPath);
            this.View.EnableManufacturerCutButton(isInManufacturersOrManufacturersPath || isManufacturerGroup);
            this.View.EnableManufacturerRemoveButton(isInManufacturersOrManufacturersPath && this.View.SelectedManufacturersOrGroups != null && this.View.SelectedManufacturersOrGroups.Count > 0 && this.View.SelectedManufacturersOrGroups[0].ParentId.HasValue);
            // With one manufacturer or group selected, the permission buttons follow whether
            // exactly one user or group is selected; otherwise they are disabled, overriding the
            // user section.
            if (this.View.SelectedManufacturersOrGroups != null && this.View.SelectedManufacturersOrGroups.Count == 1)
            {
                // Enable the related permission buttons if exactly one user or group is selected
                this.View.EnableGlobalPermissionsButton(selectedUser != null);
                this.View.EnableManufacturerPermissionsButton(selectedUser != null);
                this.View.EnableNodePermissionsButton(selectedUser != null);
            }
            else
            {
                // disable the related permission buttons since multiple manufacturers are selected
                this.View.EnableGlobalPermissionsButton(false);
                this.View.EnableManufacturerPermissionsButton(false);
                this.View.EnableNodePermissionsButton(false);
            }
        }

        public void StartUserSearch(string searchTerm)
        {
            this.View.StartUserSearch(searchTerm);
        }

        /// <summary>
        /// Passes the item id of every selected node, so each selected item must have an id.
        /// </summary>
        public void SendEmail()
        {
            this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { ShellName = ShellCreatorNames.SendEmail, SessionId = this.View.CurrentSessionId, Parameter = new SendEmailParameter { UserIds = this.View.SelectedUsersOrGroups.Select(u => u.OriginalItem.Id.Value).ToList(), CallingForm = this.View.ParentFormOrSelf } }); 
        }

        /// <summary>
        /// Writes the newsletter CSV text from the user service to the chosen file. An empty path
        /// stops early, and a failed write shows an error message instead of throwing.
        /// </summary>
        public void SaveCsv()
        {
            var filePath = this.View.SelectFileToSave();

            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            try
            {
                System.IO.File.WriteAllText(filePath, this._userService.GetCsvOfAllUsersWhoWantANewsletter());
            }
            catch
            {
                this.View.ShowSaveErrorMessage();
            }
            finally
            {
                this._userSettings.LastFileDialogPath = new System.IO.FileInfo(filePath).Directory.FullName;
                this._userSettings.Save();
            }
        }

        /// <summary>
        /// Falls back to an empty CompanyData when the service returns null. The detail shell opens
        /// with every edit flag false, so the manufacturer is shown read-only.
        /// </summary>
        public void ShowManufacturerDetailView(Manufacturer manufacturer)
        {
            var companyData = this._manufacturerCompanyDataService.GetCompanyContactDataForManufacturer(manufacturer.Id.Value) ?? new CompanyData();

            var result = new ResultParameter();
            this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = this.View.CurrentSessionId, ShellName = ShellCreatorNames.ManufacturerDetail, Parameter = new ManufacturerDetailParameter { CallingForm = this.View.ParentFormOrSelf, Manufacturer = manufacturer, CompanyData = companyData, EditMode = false, AllowSwitchEditMode = false, AllowEditManufacturerData = false, AllowEditManufacturerRanking = false, AllowEditManufacturerProprietaryData = false, Result = result } });
        }

        public string GetLastOpenFileDialogPath()
        {
            return this._userSettings.LastFileDialogPath;
        }

        public void ShowSelectManufacturerShell()
        {
            // As in ShowSelectUserShell, ManufacturersSelected is attached only while the shell
            // request is being published.
            this.SessionEventAggregator.GetEvent<ManufacturersSelectedEvent>().Subscribe(this.ManufacturersSelected);
            this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = this.View.CurrentSessionId, ShellName = ShellCreatorNames.SelectManufacturerShell, Parameter = this.CreateSelectManufacturerParameter() });
            this.SessionEventAggregator.GetEvent<ManufacturersSelectedEvent>().Unsubscribe(this.ManufacturersSelected);
        }

        /// <summary>
        /// Loads the user, manufacturer and node models before pushing them to the view, then
        /// applies an optional user-name preselection from an AdministrationParameter. The base
        /// OnViewLoaded runs last.
        /// </summary>
        public override void OnViewLoaded()
        {
            this._userAndGroupsTree = this._groupService.GetUsersAndGroups();
            this._manufacturerAndGroupsTree = this._manufacturerGroupService.GetManufacturersAndGroups();
            this._nodeTree = this._nodeService.LoadNodes(1000);

            this.UpdateViewFromModel();

            // Filtering happens after UpdateViewFromModel, so the view already holds the users to
            // filter; a blank or whitespace name is ignored.
            if (this.View.Parameter is AdministrationParameter administrationParameter && !string.IsNullOrWhiteSpace(administrationParameter.UserToPreselect))
            {
                this.View.FilterUsersByUserName(administrationParameter.UserToPreselect);
            }

            base.OnViewLoaded();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Both selection shells open in multi-selection mode, with this view's form as the caller.
        /// </summary>
        private SelectManufacturerParameter CreateSelectManufacturerParameter()
        {
            return new SelectManufacturerParameter { CallingForm = this.View.ParentFormOrSelf, GridSelectionMode = GridSelectionMode.MultiSelectionMode };
        }

        private SelectUserParameter CreateSelectUserParameter()
        {
            return new SelectUserParameter { CallingForm = this.View.ParentFormOrSelf, GridSelectionMode = GridSelectionMode.MultiSelectionMode };
        }

        /// <summary>
        /// Hands the three loaded models to the view; OnViewLoaded calls it before any
        /// preselection.
        /// </summary>
        private void UpdateViewFromModel()
        {
            this.View.UsersAndGroups = this._userAndGroupsTree;
            this.View.ManufacturerAndGroups = this._manufacturerAndGroupsTree;
            this.View.Nodes = this._nodeTree;
        }

        /// <summary>
        /// Adds users chosen in the selection shell to the first selected group. Users without an
        /// id are dropped first, so the ?? 0 fallback is never reached. The service is called only
        /// when ids remain and the target has an item id, and a null result becomes an empty list,
        /// so nothing is added.
        /// </summary>
        private void UsersSelected(List<User> users)
        {
            var userIdsToAdd = users.Where(usr => usr.Id.HasValue).Select(x => x.Id ?? 0).ToList();
            var addedUsers = new List<User>();

            if (userIdsToAdd.Count > 0)
            {
                if (this.View.SelectedUsersOrGroups[0].OriginalItemId.HasValue)
                {
                    addedUsers = this._groupService.TryAddUsersToGroupAndReturnSuccessfullyAddedUsers(this.View.SelectedUsersOrGroups[0].OriginalItemId.Value, userIdsToAdd) ?? new List<User>();
                }
            }

            foreach (var user in addedUsers)
            {
                // Only users the service reports as added are inserted into the view's tree, under
                // the target's item id.
                this.View.UsersAndGroups.Add(user, this.View.SelectedUsersOrGroups[0].OriginalItemId);
            }
        }

        private void ManufacturersSelected(List<Manufacturer> manufacturers)
        {
            // Same filtering as UsersSelected: manufacturers without an id are dropped before the
            // service is asked to add them.
            var manufacturerIdsToAdd = manufacturers.Where(x => x.Id.HasValue).Select(x => x.Id ?? 0).ToList();
            var addedManufacturers = new List<Manufacturer>();

            if (manufacturerIdsToAdd.Count > 0)
            {
                if (this.View.SelectedManufacturersOrGroups[0].OriginalItemId.HasValue)
                {
                    addedManufacturers = this._manufacturerGroupService.TryAddManufacturersToManufacturerGroupAndReturnSuccessfullyAddedManufacturers(this.View.SelectedManufacturersOrGroups[0].OriginalItemId.Value, manufacturerIdsToAdd) ?? new List<Manufacturer>();
                }
            }

            foreach (var manufacturer in addedManufacturers)
            {
                // Unlike UsersSelected, each manufacturer is wrapped in a new tree node parented
                // to the target's item id and added through the view's current-group method.
                var manufacturerNode = new ManufacturerTreeNode(manufacturer) { ParentId = this.View.SelectedManufacturersOrGroups[0].OriginalItemId };
                this.View.AddNodeToCurrentManufacturerGroup(manufacturerNode);
            }
        }

        #endregion
    }
}
