/*
 * Declares the email view. It exposes the recipients, the current selection and an all-users flag.
 * It builds the SendMailRequest, checks the mandatory fields, and switches buttons.
 */
using System.Collections.Generic;
using System.ComponentModel;

using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.Users;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface ISendEmailView : IView
    {
        #region Properties

        /// <summary>
        /// Recipients is a BindingList, so bound controls are notified when entries are added or
        /// removed.
        /// </summary>
        BindingList<User> Recipients { get; set; }

        List<User> SelectedRecipients { get; }

        bool IsEmailToAllUsers { get; }

        #endregion

        #region Methods

        void SetRemoveRecipientsButton(bool enable);

        SendMailRequest GetEmailRequest();

        bool AreAllMandatoryFieldsValid();

        void SetSendEmailButton(bool enable);

        void SetAddRecipientButton(bool enable);

        /// <summary>
        /// Receives the recipient count, for example 25, and returns the yes-or-no answer as a
        /// bool.
        /// </summary>
        bool AskIfEmailShouldReallyBeSentToUsers(int count);

        void ShowEmailSentSuccessfullyMessage();

        void SelectAndLoadHtmlTemplate();

        void SaveContentAsHtmlDocument();

        #endregion
    }
}
