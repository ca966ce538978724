/*
 * Describes the token task editor view for its presenter. It has a read-write task, a write-only
 * comment history and token value, a read-only recipient selection and count, the usual button
 * switches, and two token-specific state changes.
 */
using System;
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskEditTokenTaskView : IView
    {
        TokenTask Task { get; set; }
        List<TaskComment> CommentHistory { set; }
        /// <summary>
        /// The type is a nullable Guid, so the presenter can pass null when no token value applies.
        /// </summary>
        Guid? TokenValue { set; }
        TaskRecipient SelectedRecipient { get; }
        int RecipientsCount { get; }

        void CloseShell(bool refreshParentView);
        void EnableCancelButton(bool value);
        void EnableCommitButton(bool value);
        void EnableAddProtocolButton(bool value);
        void EnableAddRecipientToTaskButton(bool value);
        void EnableDeleteRecipientToTaskButton(bool enable);
        void EnableReadUnreadTaskButton(bool enable);
        void EnableRejectButton(bool value);
        void EnableSaveAndCloseButton(bool value);
        void EnableSendToSenderButton(bool enable);
        void EnableSendToRecipientButton(bool enable);
        void EnableInquiryTaskButton(bool enable);
        /// <summary>
        /// DisableGetDevicesButton and SetDeletedTokenInfo take no argument, so this interface
        /// gives no way to reverse them.
        /// </summary>
        void DisableGetDevicesButton();
        void SetDeletedTokenInfo();
        void DoActionWithWaitCursor(System.Action action);
        void RemoveSelectedRecipient();
        void AddNewRecipient(TaskRecipient taskRecipient);
    }
}
