/*
 * Declares the login presenter bound to ILoginView. Besides Login, it offers password recovery,
 * registration, connection settings, and saving of user name, language and server.
 * CheckForCorrectDotNetFramework returns its result as a bool.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface ILoginPresenter : IPresenter<ILoginView>
    {
        #region Methods

        void ShowConnectionSettings();

        void Login();

        void PasswordForgotten();

        void AccountDeactivated();

        void RegisterNewUser();

        void SaveUserSettings(string userName, string selectedLanguage, string selectedServer);

        void ShowChangePasswordShell();

        void ResendAccountConfirmationEmail();

        bool CheckForCorrectDotNetFramework();

        #endregion
    }
}
