/*
 * Declares the email presenter. It adds and removes recipients, sends the mail, and loads and
 * saves HTML. GetAllUsers returns an IList of User, and CheckIfOkButtonCanBeEnabled goes with the
 * view's button setters.
 */
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Users;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface ISendEmailPresenter : IPresenter<ISendEmailView>
    {
        #region Methods

        void AddRecipients();

        void RemoveRecipients();

        void SelectedRecipientChanged();

        void SendEmail();

        void CheckIfOkButtonCanBeEnabled();

        IList<User> GetAllUsers();

        void LoadHtmlTemplate();

        void SaveHtmlDocument();

        #endregion
    }
}
