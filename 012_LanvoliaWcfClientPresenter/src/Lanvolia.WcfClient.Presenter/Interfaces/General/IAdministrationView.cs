/*
 * Declares the administration view. It shows a user and group tree, a manufacturer and group tree,
 * nodes, and the permission list. It exposes the current selections, and offers per-button enable
 * toggles, selection by ID, tree filtering, and confirmation and file dialogs.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Userrights;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IAdministrationView : IView
    {
        ManufacturerAndGroupsTree ManufacturerAndGroups { get; set; }
        /// <summary>
        /// Write-only: the presenter sets the node list but cannot read it back here.
        /// </summary>
        List<Node> Nodes { set; }

        IList<PermissionBaseItem> Permissions { get; set; }

        bool SelectedManufacturerOrGroupHasChildren { get; }
        List<ManufacturerTreeNode> SelectedManufacturersOrGroups { get; }
        Node SelectedNode { get; }
        List<PermissionBaseItem> SelectedPermissions { get; }
        /// <summary>
        /// Typed as System.Enum, so it can carry any of the permission function enums.
        /// </summary>
        System.Enum SelectedSourcePermission { get; }
        bool SelectedUserOrGroupHasChildren { get; }
        List<UserTreeNode> SelectedUsersOrGroups { get; }
        UserAndGroupsTree UsersAndGroups { get; set; }
        void AddNodeToCurrentManufacturerGroup(ManufacturerTreeNode node);
        void AddNodeToCurrentUserGroup(UserTreeNode node);
        void CheckActivateUserButton(bool isActivated);
        void EnableActivateUserButton(bool value);
        void EnableDeletePermissionButton(bool enable);
        void EnableGlobalPermissionsButton(bool enable);
        void EnableManufacturerPermissionsButton(bool enable);
        void EnableNodePermissionsButton(bool enable);
        void ExpandSelectedManufacturerGroup();
        void ExpandSelectedUserGroup();
        void RemoveManufacturerOrGroupFromCurrentGroup(ManufacturerTreeNode node);
        void RemoveUserOrGroupFromCurrentGroup(UserTreeNode selectedUser);
        /// <summary>
        /// Takes a System.Type along with the ID, since a manufacturer and a group may share an ID
        /// value.
        /// </summary>
        void SelectManufacturerById(int manufacturerOrGroupId, System.Type myType);
        void SelectNodeById(int nodeId);
        void SelectUserById(int userId, WcfClient.Common.Interfaces.IBaseItem item);
        void SetFilteredManufacturerTree(IEnumerable<ManufacturerTreeNode> filteredTree);
        void EnableManufacturerCopyButton(bool isEnabled);
        void EnableManufacturerCutButton(bool isEnabled);
        void EnableManufacturerGroupAddButton(bool isEnabled);
        void EnableManufacturerGroupRemoveButton(bool isEnabled);
        void EnableManufacturerGroupRenameButton(bool isEnabled);
        void EnableManufacturerPasteButton(bool isEnabled);
        void EnableManufacturerRemoveButton(bool isEnabled);
        void EnableManufacturerSelectAndInsertButton(bool isEnabled);
        void EnableUserCopyButton(bool isEnabled);
        void EnableUserCutButton(bool isEnabled);
        void EnableUserGroupAddButton(bool isEnabled);
        void EnableUserGroupRemoveButton(bool isEnabled);
        void EnableUserGroupRenameButton(bool isEnabled);
        void EnableUserPasteButton(bool isEnabled);
        void EnableUserRemoveButton(bool isEnabled);
        void EnableUserSelectAndInsertButton(bool isEnabled);
        void StartUserSearch(string searchTerm);
        void FilterUsersByUserName(string userToPreselect);
        void EnableSendEmailButton(bool enable);
        /// <summary>
        /// Takes the permission names to show and returns the user's confirmation as a bool.
        /// </summary>
        bool AskIfPermissionShouldReallyBeDeleted(List<string> permissions);
        string SelectFileToSave();
        void ShowSaveErrorMessage();
    }
}
