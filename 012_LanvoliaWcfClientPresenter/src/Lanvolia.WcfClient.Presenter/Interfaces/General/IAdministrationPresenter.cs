/*
 * Defines the administration presenter. It maintains user and manufacturer trees with groups,
 * copy, cut and paste, and grants or deletes permissions of three kinds: global, per manufacturer,
 * and per node. It also deactivates or reactivates users, searches users, filters manufacturers by
 * ranking, sends email and saves CSV.
 */
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Settings;
using Lanvolia.WcfClient.Common.Entities.Userrights;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IAdministrationPresenter : IPresenter<IAdministrationView>
    {

        CustomUserSettings CurrentUserSettings { get; }
        /// <summary>
        /// The three Add…Permission methods differ in scope: global takes a function and user,
        /// manufacturer adds a manufacturer tree node, and node adds a Node.
        /// </summary>
        void AddNewGlobalPermission(GlobalPermissionFunction function, UserTreeNode user);
        void AddNewManufacturerGroup();
        void AddNewManufacturerPermission(ManufacturerPermissionFunction function, UserTreeNode user, ManufacturerTreeNode manufacturer);
        void AddNewNodePermission(NodePermissionFunction function, UserTreeNode user, Node selectedNode);
        void AddNewUserGroup();
        void CopyCurrentManufacturerTreeNodes();
        void CopyCurrentUserTreeNodes();
        void CutCurrentManufacturerTreeNodes();
        void CutCurrentUserTreeNodes();
        void DeactivateUser(User user);
        void DeletePermission();
        void EnableDeletePermissionButton(bool enable);
        void FilterByManufacturerRanking(ManufacturerRanking ranking);
        void PasteCopiedManufacturerTreeNode();
        void PasteCopiedUserTreeNodes();
        void ReactivateUser(User user);
        void RemoveManufacturerGroup();
        void RemoveManufacturers();
        void RemoveUserGroup();
        void RemoveUsers();
        void RenameManufacturerGroup();
        void RenameUserGroup();
        /// <summary>
        /// These take an ID, and the user variant also takes an IBaseItem to pick the matching
        /// selection.
        /// </summary>
        void SelectManufacturersForPermission(int manufacturerId);
        void SelectNodesForPermission(int nodeId);
        void SelectUsersForPermission(int userId, WcfClient.Common.Interfaces.IBaseItem item);
        void ShowContactDataForUser(User user);
        void ShowPermissionsForManufacturerOrGroup();
        void ShowPermissionsForNodes();
        void ShowPermissionsForUserOrGroup();
        void ShowSelectManufacturerShell();
        void ShowSelectUserShell();
        void ShowUserOrGroupForPermission();
        void UpdateViewButtons();
        void StartUserSearch(string searchTerm);
        void SendEmail();
        /// <summary>
        /// Exports to CSV. The view's SelectFileToSave returns the target path and
        /// ShowSaveErrorMessage reports a failure.
        /// </summary>
        void SaveCsv();
        void ShowManufacturerDetailView(Manufacturer manufacturer);
        string GetLastOpenFileDialogPath();
    }
}
