/*
 * Declares the login view. The user name and password can be read and written, while the server
 * can only be read. The remaining members show messages for password, account and activation
 * states, lock and unlock the controls, and show the retry wait time as a string.
 */
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Users;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface ILoginView : IView
    {
        #region Properties

        string Password { get; set; }

        /// <summary>
        /// Server is get-only. The chosen server is read from the view, while the candidate list is
        /// pushed in through DisplayAvailableServers.
        /// </summary>
        string Server { get; }

        string UserName { get; set; }

        #endregion

        #region Methods

        void ChangeLoginState(bool loginSuccessful);

        void CloseView();

        void DisplayAvailableServers(IEnumerable<string> servers);

        void HideLoginShellAndShowSplashScreen();

        void ShowPasswordForgottenMsgNotSent();

        void ShowPasswordForgottenMsgSent();

        void ShowAccountActivationCodeMessageSent();

        void ShowAccountActivationCodeMessageNotSent();

        void ShowUserNameNotValidMessage();

        void LockControls();

        void UnlockControlsAndResetPasswordInfoText();

        void ShowRemainingRetryTime(string timeLeft);

        /// <summary>
        /// Takes the same user name, language and server as ILoginPresenter.SaveUserSettings, plus
        /// the password.
        /// </summary>
        void DisplayUserSettings(string userName, string password, string selectedLanguage, string selectedServer);

        void ShowWrongPasswordMessage();

        void ShowPasswordIsExpiredMessage();

        /// <summary>
        /// Receives the number of days as an int, as ShowWillBeDeactivatedSoonMessage does.
        /// </summary>
        void ShowPasswordExpiresSoonMessage(int days);

        void ShowUserAccountWasAutomaticallyDisabledMessage();

        void EnforceUserLanguage();

        void ShowWillBeDeactivatedSoonMessage(int days);

        void ShowResentAccountConfirmationEmailSuccessfully(bool success);

        /// <summary>
        /// Returns a bool answer for the given company name.
        /// </summary>
        bool AskForCompanyAffiliation(string companyName);

        void ShowMissingFrameworkMessage();

        string GetManufacturerIndependentComboboxDummyValueTranslation();

        void SetUserForErrorMessages(User user);

        #endregion
    }
}
