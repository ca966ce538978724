/*
 * Describes the project device approval task editor view for its presenter. The device, the task
 * and both nodes are read-write, the comment history is write-only, and the recipient selection
 * and count are read-only. The remaining members are enable switches, a mandatory-field check,
 * message boxes, and two confirmation prompts whose bool answers come back to the presenter.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskEditRequestDeviceAprovalForProjectView : IView
    {
        Device Device { get; set; }
        AddDeviceToProjectTask Task { get; set; }
        Node RequestedNode { get; set; }
        Node TargetNode { get; set; }
        List<TaskComment> CommentHistory { set; }
        TaskRecipient SelectedRecipient { get; }
        int RecipientsCount { get; }

        void CloseShell(bool refreshParentView);
        void EnableCancelButton(bool enable);
        void EnableCommitButton(bool enable);
        void EnableAddProtocolButton(bool enable);
        void EnableUpdateNode(bool enable);
        void EnableAddRecipientToTaskButton(bool enable);
        void EnableDeleteRecipientToTaskButton(bool enable);
        void EnableReadUnreadTaskButton(bool enable);
        void EnableRejectButton(bool enable);
        void EnableSaveAndCloseButton(bool enable);
        void EnableSendToSenderButton(bool enable);
        void EnableSendToRecipientButton(bool enable);
        void EnableInquiryTaskButton(bool enable);
        void EnableForwardTaskToNodeButton(bool enable);
        /// <summary>
        /// Returns only a bool, so the presenter learns whether the mandatory fields pass but not
        /// which field is missing.
        /// </summary>
        bool CheckMandatoryFields();
        void ShowNoPersonsResponsibleForNodeWereFoundMessage();
        /// <summary>
        /// Fills the same role as ShowMessageBox on the MFL view under a different name, and in
        /// both the text comes first and the caption second.
        /// </summary>
        void ShowMsgBox(string text, string caption);
        void DoActionWithWaitCursor(System.Action action);
        /// <summary>
        /// EnableDeviceDetailsButton and HideAdditionalDeviceGridContextMenuEntries take no
        /// argument, so neither can be reversed through this interface.
        /// </summary>
        void EnableDeviceDetailsButton();
        void HideAdditionalDeviceGridContextMenuEntries();
        bool AskForEnforceCancelTask();
        bool AskForEnforceRejectTask();
        void ShowCouldNotCancelTaskMessage();
        void ShowCouldNotRejectTaskMessage();
        void RemoveSelectedRecipient();
        void AddNewRecipient(TaskRecipient taskRecipient);
        void EnableReadRequestedNode(bool value);
        void EnableReadTargetNode(bool value);
    }
}
