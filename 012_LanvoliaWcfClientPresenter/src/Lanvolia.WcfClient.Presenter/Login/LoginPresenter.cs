/*
 * Drives the login dialog. On load it fills the server list from the configured and the
 * user-defined servers and shows the saved settings. Login checks the user name, decides whether
 * to send the saved auto-login token, calls the login service and turns its known exceptions into
 * view messages. On success it saves the settings, warns about a near password expiry or
 * deactivation and hands over to the splash screen. Other dialogs (proxy configuration,
 * registration, password change) are opened by publishing CreateShellEvent with the view's session
 * id. The shared IUserSettings object holds the remembered values; SaveUserSettings writes and
 * persists them.
 */
using System;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Login
{
    /// <summary>
    /// Signs the user in to the chosen server (with the password, or with the saved auto-login token when
    /// no password is given), requests new passwords and activation mails, and keeps the login settings.
    /// </summary>
    public class LoginPresenter : SessionPresenter<ILoginView>, ILoginPresenter
    {
        /// <summary>Days before the password expires or the account is deactivated from which on the user is warned.</summary>
        private const int WarningDays = 14;

        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IApplicationConfiguration _applicationConfiguration;
        private readonly IUserSettings _userSettings;
        private readonly ILoginService _loginService;
        private readonly IUserService _userService;
        private readonly IEventAggregator _eventAggregator;

        public LoginPresenter(
            IApplicationContextProvider applicationContextProvider,
            IShowMessage showMessage,
            IEventAggregator eventAggregator,
            IApplicationConfiguration applicationConfiguration,
            IUserSettings userSettings,
            ILoginService loginService,
            IUserService userService)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
            _applicationConfiguration = applicationConfiguration;
            _userSettings = userSettings;
            _loginService = loginService;
            _userService = userService;
        }

        public override void OnViewLoaded()
        {
            // Configured server names come first, then the user's custom servers; a null
            // CustomServers list counts as empty, and Distinct drops repeated names, e.g. "A","B"
            // plus "B","C" gives "A","B","C".
            var servers = _applicationConfiguration.Servers.Select(s => s.Name)
                .Concat((_userSettings.CustomServers ?? new System.Collections.Generic.List<Lanvolia.WcfClient.Common.Configuration.ServerSetting>()).Select(s => s.Name))
                .Distinct()
                .ToList();
            View.DisplayAvailableServers(servers);
            // The password is always shown empty; only the user name, language and last server
            // come from the saved settings.
            View.DisplayUserSettings(_userSettings.Username, string.Empty, _userSettings.Language, _userSettings.LastServer);
            base.OnViewLoaded();
        }

        public void ShowConnectionSettings()
        {
            // The proxy configuration dialog is requested through CreateShellEvent, carrying the
            // view's session id and its parent form as the calling form.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.ProxyConfigurationShell,
                Parameter = new ProxyConfiguarationParameter { CallingForm = View.ParentFormOrSelf }
            });
        }

        public void Login()
        {
            // A name of only whitespace counts as missing, and no service call is made.
            if (string.IsNullOrWhiteSpace(View.UserName))
            {
                View.ShowUserNameNotValidMessage();
                return;
            }

            // The token is sent only when the password field is empty, a token is saved and the
            // typed name matches the saved one ignoring case; e.g. saved "Smith", typed "smith",
            // empty password sends the token, while typing another name without a password sends
            // none.
            var useAutoLoginToken = string.IsNullOrEmpty(View.Password) && _userSettings.AutoLoginTokenValue.HasValue
                                    && string.Equals(View.UserName, _userSettings.Username, StringComparison.OrdinalIgnoreCase);
            // Controls are locked before the call; each failure branch below unlocks them again,
            // and the success path ends by closing the view.
            View.LockControls();
            try
            {
                _loginService.Login(
                    View.UserName,
                    View.Password,
                    useAutoLoginToken ? _userSettings.AutoLoginTokenValue : null,
                    Environment.UserDomainName + "\\" + Environment.UserName,
                    _userSettings.Language,
                    View.Server);
            }
            catch (PasswordIsExpiredException)
            {
                // After the message, the password change dialog is opened at once so the user can
                // set a new password.
                View.ShowPasswordIsExpiredMessage();
                View.UnlockControlsAndResetPasswordInfoText();
                ShowChangePasswordShell();
                return;
            }
            catch (UserAccountWasAutomaticallyDisabledException)
            {
                View.ShowUserAccountWasAutomaticallyDisabledMessage();
                View.UnlockControlsAndResetPasswordInfoText();
                return;
            }
            catch (Exception exception) when (exception is PasswordIsInvalidException || exception is UserIsUnknownException || exception is NotAuthenticatedException)
            {
                View.ShowWrongPasswordMessage();
                View.ChangeLoginState(false);
                View.UnlockControlsAndResetPasswordInfoText();
                return;
            }
            catch (Exception)
            {
                // Any other exception still unlocks the controls and is then rethrown unchanged.
                View.UnlockControlsAndResetPasswordInfoText();
                throw;
            }

            // Reached only when Login returned without an exception; the user data is read from
            // the application context after the call.
            var user = _applicationContextProvider.User;
            View.ChangeLoginState(true);
            View.SetUserForErrorMessages(user.LoggedInUser);
            // Settings are saved only after a successful login, with the typed name and server;
            // the language stays the saved value.
            SaveUserSettings(View.UserName, _userSettings.Language, View.Server);

            // A GUI language configured for the user wins when it is set and differs, ignoring
            // case, from the saved language.
            if (user.ConfigData != null && user.ConfigData.Custom != null && !string.IsNullOrEmpty(user.ConfigData.Custom.GuiLanguage)
                && !string.Equals(user.ConfigData.Custom.GuiLanguage, _userSettings.Language, StringComparison.OrdinalIgnoreCase))
            {
                View.EnforceUserLanguage();
            }

            // Days are rounded up for the message, e.g. 2.3 days left shows 3; exactly 14.0 days
            // still warns, 14.01 does not, and zero or negative values also pass the check.
            if (user.PasswordExpiresIn.HasValue && user.PasswordExpiresIn.Value.TotalDays <= WarningDays)
            {
                View.ShowPasswordExpiresSoonMessage((int)Math.Ceiling(user.PasswordExpiresIn.Value.TotalDays));
            }

            // The same WarningDays limit and rounding apply to the remaining time before
            // deactivation.
            if (user.AccountWillBeDeactivatedIn.HasValue && user.AccountWillBeDeactivatedIn.Value.TotalDays <= WarningDays)
            {
                View.ShowWillBeDeactivatedSoonMessage((int)Math.Ceiling(user.AccountWillBeDeactivatedIn.Value.TotalDays));
            }

            // Splash screen first, then the login view closes; this is the only path that closes
            // the view.
            View.HideLoginShellAndShowSplashScreen();
            View.CloseView();
        }

        public void PasswordForgotten()
        {
            if (string.IsNullOrWhiteSpace(View.UserName))
            {
                View.ShowUserNameNotValidMessage();
                return;
            }

            // The service's boolean result alone picks the sent or not-sent message.
            if (_loginService.RequestNewPassword(View.UserName))
            {
                View.ShowPasswordForgottenMsgSent();
            }
            else
            {
                View.ShowPasswordForgottenMsgNotSent();
            }
        }

        public void AccountDeactivated()
        {
            if (string.IsNullOrWhiteSpace(View.UserName))
            {
                View.ShowUserNameNotValidMessage();
                return;
            }

            // The same pattern as PasswordForgotten, but the confirmation mail is requested
            // through the user service.
            if (_userService.ResendAccountConfirmationMail(View.UserName))
            {
                View.ShowAccountActivationCodeMessageSent();
            }
            else
            {
                View.ShowAccountActivationCodeMessageNotSent();
            }
        }

        public void RegisterNewUser()
        {
            // Registration opens with IsReadOnly false, so the form can be edited.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.RegisterUserShell,
                Parameter = new RegisterUserParameter { CallingForm = View.ParentFormOrSelf, IsReadOnly = false }
            });
        }

        /// <summary>
        /// All three values are written before Save, so one call persists them together.
        /// </summary>
        public void SaveUserSettings(string userName, string selectedLanguage, string selectedServer)
        {
            _userSettings.Username = userName;
            _userSettings.Language = selectedLanguage;
            _userSettings.LastServer = selectedServer;
            _userSettings.Save();
        }

        public void ShowChangePasswordShell()
        {
            // The parameter is kept in a local so that its Success flag can be read after Publish
            // returns.
            var parameter = new ChangePasswordSuccessParameter { CallingForm = View.ParentFormOrSelf, UserName = View.UserName };
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.ChangePassword,
                Parameter = parameter
            });

            // The password box is cleared only if Success has been set by the time Publish
            // returns.
            if (parameter.Success)
            {
                View.Password = string.Empty;
            }
        }

        public void ResendAccountConfirmationEmail()
        {
            // The && short-circuits: for a blank name no mail is requested and false is shown.
            View.ShowResentAccountConfirmationEmailSuccessfully(!string.IsNullOrWhiteSpace(View.UserName) && _userService.ResendAccountConfirmationMail(View.UserName));
        }

        public bool CheckForCorrectDotNetFramework()
        {
            // the client needs the runtime of .NET Framework 4 (4.8)
            if (Environment.Version.Major >= 4)
            {
                // Only the major version of the running runtime is checked; any major version of 4
                // or higher passes.
                return true;
            }

            // The message is shown before false is returned, so the caller does not need to show
            // one itself.
            View.ShowMissingFrameworkMessage();
            return false;
        }
    }
}
