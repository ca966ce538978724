/*
 * Describes the permission request task editor view for its presenter. The presenter sets the
 * task, both nodes and the comment history, and reads the selected recipient, the recipient count
 * and the chosen permissions. It also toggles the buttons and the operator roles group. Validation
 * is reduced to the bool returned by AllMandatoryFieldsAreValid.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskEditRequestPermissionsView : IView
    {
        RequestNodePermissionTask Task { get; set; }
        List<TaskComment> CommentHistory { set; }
        TaskRecipient SelectedRecipient { get; }
        int RecipientsCount { get; }
        Node TargetNode { get; set; }
        Node RequestedNode { get; set; }

        void CloseShell(bool refreshParentView);
        void EnableCancelButton(bool enable);
        void EnableCommitButton(bool value);
        void EnableAddProtocolButton(bool enable);
        void EnableOperatorRolesGroup(bool enable);
        void EnableAddRecipientToTaskButton(bool value);
        void EnableDeleteRecipientToTaskButton(bool enable);
        void EnableReadUnreadTaskButton(bool enable);
        void EnableRejectButton(bool enable);
        void EnableSaveAndCloseButton(bool enable);
        void EnableSendToSenderButton(bool enable);
        void EnableSendToRecipientButton(bool enable);
        void EnableForwardTaskToNodeButton(bool value);
        void EnableInquiryTaskButton(bool enable);
        /// <summary>
        /// Returns the user's chosen permissions as a list of NodePermissionFunction values from
        /// the Enums namespace.
        /// </summary>
        List<NodePermissionFunction> GetSelectedPermissions();
        bool AllMandatoryFieldsAreValid();
        void ShowNoPersonsResponsibleForNodeWereFoundMessage();
        void ShowMessageBox(string text, string caption);
        void DoActionWithWaitCursor(System.Action action);
        void RemoveSelectedRecipient();
        void AddNewRecipient(TaskRecipient taskRecipient);
        /// <summary>
        /// Only this task editor view exposes a project selection switch.
        /// </summary>
        void EnableSelectProjectButton(bool enable);
        void EnableReadRequestedNode(bool value);
        void EnableReadTargetNode(bool value);
    }
}
