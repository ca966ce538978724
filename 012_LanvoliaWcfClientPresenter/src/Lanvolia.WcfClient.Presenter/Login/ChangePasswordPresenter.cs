/*
 * Runs a change-password dialog for either the logged-in user or a user name typed into the view.
 * OK is enabled only when the user name and current password are filled in and the two new
 * passwords match and are not empty. ChangePassword calls the service, turns each service
 * exception into a view message and out flags, and on success marks a
 * ChangePasswordSuccessParameter and closes the view. From the second invalid current password
 * onward, the controls lock and a 500 ms timer counts down before unlocking them. OnViewLoaded
 * must run first so that the timer handler is attached and the user name is set.
 */
using System.Timers;
using System;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Users;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;

namespace Lanvolia.WcfClient.Presenter.Login
{ 
    public class ChangePasswordPresenter : SessionPresenter<IChangePasswordView>, IChangePasswordPresenter
    {
        private readonly IChangePasswordService _changePasswordService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        /// <summary>
        /// Started by IncrementWrongPasswordCount and stopped by RetryPasswordTimerElapsed, by
        /// StopTimer, or by neither if the view closes first.
        /// </summary>
        private readonly Timer _retryPasswordTimer = new Timer();

        /// <summary>
        /// Never reset in this class, so each further failure makes the lockout longer.
        /// </summary>
        private int _wrongPasswordCount;
        /// <summary>
        /// Half-second ticks since the current lockout began, so two ticks make one second.
        /// </summary>
        private int _tickCount;

        public bool IsUserLoggedIn
        {
            get { return _applicationContextProvider.User != null; }
        }

        public ChangePasswordPresenter(IChangePasswordService changePasswordService, IShowMessage showMessage, IApplicationContextProvider applicationContextProvider) : base(applicationContextProvider, showMessage)
        {
            _changePasswordService = changePasswordService;
            _applicationContextProvider = applicationContextProvider;
        }

        public void StopTimer()
        {
            _retryPasswordTimer.Stop();
        }

        public void CheckIfOkButtonCanBeEnabled()
        {
            // Because && short-circuits, CheckPasswords and its error-provider update run only
            // once the user name and current password are both non-empty.
            View.EnableOkButton(!string.IsNullOrEmpty(View.UserName) &&
                                !string.IsNullOrEmpty(View.CurrentPassword) &&
                                CheckPasswords(View.NewPassword1, View.NewPassword2));

        }

        public void ChangePassword(string currentPassword,string newPassword, out bool isPasswordPolicyFullfilled, out bool isUserNameValid)
        {
            // Only a policy failure clears the first flag, and only an unknown or guest user
            // clears the second; every other outcome leaves both true.
            isPasswordPolicyFullfilled = true;
            isUserNameValid = true;

            try
            {
                // With a session, the service works from the session's user and View.UserName is
                // ignored.
                if (_applicationContextProvider.User != null)
                {
                    _changePasswordService.ChangePasswordForLoggedInUser(currentPassword, newPassword);
                }
                else
                {
                    _changePasswordService.ChangePasswordForUser(View.UserName, currentPassword, newPassword);
                }
            }
            catch (PasswordDoesNotMatchSecurityPolicyException)
            {
                View.ShowPasswordDoesNotMatchSecurityPolicyMessage();
                isPasswordPolicyFullfilled = false;
                return;
            }
            catch (PasswordIsTooNewToBeChangedException)
            {
                View.ShowPasswordIsTooNewToBeChangedMessage();
                // The dialog closes without setting Success.
                View.Close();
                return;
            }
            catch (PasswordIsInvalidException)
            {

                // The view stays open so the user can retry, subject to the lockout.
                IncrementWrongPasswordCount();
                return;

            }
            catch (UserIsUnknownException)
            {
                View.ShowInvalidUserNameMessage();
                isUserNameValid = false;
                return;
            }
            catch (PasswordCannotBeChangedForGuestUserException)
            {
                View.ShowPasswordCannotBeChangedForGuestUserMessage();
                isUserNameValid = false;
                return;
            }
            catch (Exception)
            {
                // Any other failure shows a generic message and leaves the view open for another
                // attempt.
                View.ShowMessageBoxFailure();
                return;
            }
            

            if (_applicationContextProvider.User == null)
            {
                View.ShowMessageBoxSuccessWithoutRestart();
            }
            else
            {
                View.ShowMessageBoxSuccess();
            }

            // Success is set only when the caller supplied this parameter type, which is how the
            // opener learns the outcome.
            if (Parameter is ChangePasswordSuccessParameter)
            {
                ((ChangePasswordSuccessParameter)Parameter).Success = true;
            }

            View.Close();
        }

        public override void OnViewLoaded()
        {
            // 500 ms means two ticks per second, which matches the division by 2 in
            // RetryPasswordTimerElapsed.
            _retryPasswordTimer.Interval = 500;
            _retryPasswordTimer.Elapsed += RetryPasswordTimerElapsed;
            // Parameter must be a ChangePasswordSuccessParameter, because the direct cast fails on
            // anything else.
            View.UserName = ((ChangePasswordSuccessParameter)Parameter).UserName;
            View.SetUserNameTextbox();
            base.OnViewLoaded();
        }


        private bool CheckPasswords(string newPwd1, string newPwd2)
        {
            var arePasswordsEqual = newPwd1.Equals(newPwd2, StringComparison.CurrentCulture);

            // Equal empty strings mark the error provider as matching, yet the method still
            // returns false.
            View.SetErrorProvider(arePasswordsEqual);

            return arePasswordsEqual && !(string.IsNullOrEmpty(newPwd1));
        }

        private void IncrementWrongPasswordCount()
        {
            _wrongPasswordCount++;
            // The first failure only shows a message, and the lockout starts with the second.
            if (_wrongPasswordCount <= 1)
            {
                View.ShowPasswordIsInvalidMessage();
            }
            else
            {
                _tickCount = 0;
                View.LockControls();
                // With _tickCount just reset to 0, this shows wrongCount*5-5 seconds, so 5 after
                // the second failure and 10 after the third.
                View.ShowRemainingRetryTime(string.Empty + ((_wrongPasswordCount * 5) - 5 - (_tickCount * 2)));
                _retryPasswordTimer.Start();
            }
        }

        private void RetryPasswordTimerElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            _tickCount++;

            // Integer division: with two failures the limit is 5, and ticks 10 and 11 both give 5
            // and display 0, so tick 12 (about 6 s) unlocks.
            if ((_tickCount / 2) > ((_wrongPasswordCount * 5) - 5))
            {
                _retryPasswordTimer.Stop();
                View.UnlockControlsAndResetPasswordInfoText();
                // Clears the countdown text once the controls are usable again.
                View.ShowRemainingRetryTime(string.Empty);
            }
            else
            {
                View.ShowRemainingRetryTime(string.Empty + ((_wrongPasswordCount * 5) - 5 - (_tickCount / 2)));
            }


        }

    }
}
