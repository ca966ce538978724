/*
 * Declares the inquiry-task request screen: comment, recipient list, current selection, the task
 * being inquired about, button switches and validation.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskRequestInquiryTaskView : IView
    {
        string Comment { get; }
        IList<User> Users { get; set; }
        /// <summary>
        /// Fully qualified because inside this namespace the bare name Task resolves to the
        /// enclosing Interfaces.Task namespace; setter only, so the task is handed in and not read
        /// back.
        /// </summary>
        WcfClient.Common.Entities.Tasks.Task InquiredTask {  set; }
        /// <summary>
        /// A yes/no view of the same selection that SelectedUsers lists.
        /// </summary>
        bool IsUserSelected { get; }

        List<User> SelectedUsers { get; }

        void EnableOkButton(bool enable);


        void EnableRemoveRecipientButton(bool enable);
        void CloseShell();
        void ShowErrorMessageBox(string message);
        bool AreAllMandatoryFieldsValid();
    }
}
