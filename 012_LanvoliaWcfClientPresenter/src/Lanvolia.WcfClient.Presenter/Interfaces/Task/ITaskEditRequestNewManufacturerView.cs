/*
 * Defines the new-manufacturer request task editor view for its presenter. It has a read-write
 * task, a write-only comment history, a read-only recipient selection and count, and one switch
 * per button. Three messages cover clashes of manufacturer name, name mapping or company name, and
 * an invalid URL.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskEditRequestNewManufacturerView : IView
    {
        RequestManufacturerTask Task { get; set; }
        List<TaskComment> CommentHistory { set; }
        TaskRecipient SelectedRecipient { get; }
        int RecipientsCount { get; }

        void CloseShell(bool refreshParentView);
        void EnableCancelButton(bool enable);
        void EnableCommitButton(bool enable);
        void EnableAddProtocolButton(bool enable);
        void EnableEditData(bool enable);
        void EnableAddRecipientToTaskButton(bool value);
        void EnableDeleteRecipientToTaskButton(bool enable);
        void EnableReadUnreadTaskButton(bool enable);
        void EnableRejectButton(bool enable);
        void EnableSaveAndCloseButton(bool enable);
        void EnableSendToSenderButton(bool enable);
        void EnableSendToRecipientButton(bool enable);
        void EnableInquiryTaskButton(bool enable);
        /// <summary>
        /// Both name-clash messages take the manufacturer name, so the view can show which name
        /// clashed.
        /// </summary>
        void ShowManufacturerNameOrNameMappingAlreadyExistsMessage(string manufacturerName);
        /// <summary>
        /// Takes no argument, so this message cannot name the URL that was refused.
        /// </summary>
        void ShowNotAValidUrlErrorMessage();
        void ShowCompanyNameAlreadyExistsMessage(string manufacturerName);
        void DoActionWithWaitCursor(System.Action action);
        void RemoveSelectedRecipient();
        void AddNewRecipient(TaskRecipient taskRecipient);
    }
}
