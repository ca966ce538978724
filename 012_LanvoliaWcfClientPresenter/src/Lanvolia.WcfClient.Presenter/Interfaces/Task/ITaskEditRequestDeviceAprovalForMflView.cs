/*
 * Defines the MFL device approval task editor view for its presenter. The presenter sets and reads
 * back the device, the task and the requested and target nodes, and writes the comment history.
 * The view also offers a mandatory-field check, yes/no prompts for forcing a cancel or a reject,
 * failure messages, and enable switches for each button and for reading either node.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskEditRequestDeviceAprovalForMflView : IView
    {
        Device Device { get; set; }
        AddDeviceToMflTask Task { get; set; }
        Node RequestedNode { get; set; }
        Node TargetNode { get; set; }
        /// <summary>
        /// Write-only, like the comment history on the other task editor views, so the presenter
        /// always supplies the complete list.
        /// </summary>
        List<TaskComment> CommentHistory { set; }
        TaskRecipient SelectedRecipient { get; }
        int RecipientsCount { get; }

        void CloseShell(bool refreshParentView);
        void EnableCancelButton(bool value);
        void EnableCommitButton(bool value);
        void EnableProtocolButton(bool value);
        void EnableUpdateNode(bool value);
        void EnableAddRecipientToTaskButton(bool value);
        void EnableDeleteRecipientToTaskButton(bool enable);
        void EnableReadUnreadTaskButton(bool enable);
        void EnableRejectButton(bool value);
        void EnableSaveAndCloseButton(bool value);
        void EnableInquiryTaskButton(bool enable);
        /// <summary>
        /// Validation sits in the view, and the presenter receives only a bool, not which field
        /// failed.
        /// </summary>
        bool CheckMandatoryFields();
        void ShowNoPersonsResponsibleForNodeWereFoundMessage();
        /// <summary>
        /// Named ShowMessageBox here but ShowMsgBox on the project variant, so code shared by both
        /// views cannot call it under one name.
        /// </summary>
        void ShowMessageBox(string text, string caption);
        void EnableSendToSenderButton(bool enable);
        void EnableSendToRecipientButton(bool enable);
        void DoActionWithWaitCursor(System.Action action);
        /// <summary>
        /// EnableDeviceDetailsButton and HideAdditionalDeviceGridContextMenuEntries take no flag,
        /// unlike the other Enable members, so neither can be undone through this interface.
        /// </summary>
        void EnableDeviceDetailsButton();
        void HideAdditionalDeviceGridContextMenuEntries();
        /// <summary>
        /// Each AskForEnforce prompt returns the user's answer as a bool, while the matching
        /// ShowCouldNot methods only display a message and return nothing.
        /// </summary>
        bool AskForEnforceCancelTask();
        bool AskForEnforceRejectTask();
        void ShowCouldNotCancelTaskMessage();
        void ShowCouldNotRejectTaskMessage();
        void EnableForwardTaskToNodeButton(bool value);
        void RemoveSelectedRecipient();
        void AddNewRecipient(TaskRecipient taskRecipient);
        void EnableReadRequestedNode(bool value);
        void EnableReadTargetNode(bool value);
    }
}
