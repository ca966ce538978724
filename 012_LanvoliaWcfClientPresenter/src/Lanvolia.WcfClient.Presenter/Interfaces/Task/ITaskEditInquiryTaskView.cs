/*
 * Defines what a presenter can do with the screen that edits an inquiry task. The presenter writes
 * the task, the protocol history and the inquired task into the view, reads back the selected
 * recipient and the recipient count, and switches each action button on or off one at a time.
 */
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskEditInquiryTaskView : IView
    {
        InquiryTask Task { get; set; }
        List<TaskComment> ProtocolHistory { set; }
        /// <summary>
        /// The type is fully qualified because inside this namespace the bare name Task would refer
        /// to the enclosing Interfaces.Task namespace, not the task entity.
        /// </summary>
        WcfClient.Common.Entities.Tasks.Task InquiredTask { get; set; }
        TaskRecipient SelectedRecipient { get; }
        int RecipientsCount { get; }

        void CloseShell(bool refreshParentView);
        void EnableCancelButton(bool enable);
        void EnableCommitButton(bool enable);
        void EnableReadUnreadTaskButton(bool enable);
        void EnableSaveAndCloseButton(bool enable);
        void EnableSendToSenderButton(bool enable);
        void EnableSendToRecipientButton(bool enable);
        void EnableAddProtocolButton(bool enable);
        void EnableAddRecipientToTaskButton(bool enable);
        void EnableDeleteRecipientToTaskButton(bool enable);
        void EnableShowOriginalTaskButton(bool enable);
        /// <summary>
        /// The view is handed an Action delegate to run, so the presenter passes work in instead of
        /// running it directly.
        /// </summary>
        void DoActionWithWaitCursor(System.Action action);
        void RemoveSelectedRecipient();
        void AddNewRecipient(TaskRecipient recipient);
    }
}
