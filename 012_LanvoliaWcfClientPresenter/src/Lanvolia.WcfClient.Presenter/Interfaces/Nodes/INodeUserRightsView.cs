/*
 * Declares the node user rights view: the presenter writes the permission list and reads back the
 * selected permissions and the users with direct permission on the current node.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Userrights;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeUserRightsView : IView
    {
        List<NodePermissionEntryForQuickAdministration> ListOfPermisssion { set; }
        List<User> ListOfUsersWhichHaveDirectPermissionOnCurrentNode { get; }
        List<NodePermissionEntryForQuickAdministration> SelectedPermissions { get; }

        void CheckRibbonButtonEditMode(bool value);

        void EnableAddOemUsersButton(bool value);

        void EnableAddSupplierUsersButton(bool value);

        void EnableDeleteButton(bool value);

        void SetHelpTopic(string additionalString);
        /// <summary>
        /// Receives permission names as strings and returns the user's bool answer.
        /// </summary>
        bool AskIfPermissionShouldReallyBeDeleted(List<string> permissions);
    }
}
