/*
 * Declares the password-change dialog: the user name and the current and two new passwords as
 * inputs, a message for each outcome, control locking with a remaining-time text, and switches for
 * the OK button and error indicator. Only the user name is writable; the three password fields
 * have getters only.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Users
{
    /// <summary>
    ///     Interface for the password change view. The view communicates to the presenter only thru the members
    ///     of this interface.
    /// </summary>
    public interface IChangePasswordView : IView
    {
        string UserName { get; set; }

        string CurrentPassword { get; }

        string NewPassword1 { get; }

        string NewPassword2 { get; }

        void ShowMessageBoxFailure();

        void ShowMessageBoxSuccess();

        void ShowPasswordDoesNotMatchSecurityPolicyMessage();

        void Close();

        void ShowPasswordIsTooNewToBeChangedMessage();

        void ShowPasswordIsInvalidMessage();

        /// <summary>
        /// Counterpart of UnlockControlsAndResetPasswordInfoText.
        /// </summary>
        void LockControls();

        /// <summary>
        /// Receives the remaining time already formatted as a string.
        /// </summary>
        void ShowRemainingRetryTime(string timeLeft);

        void UnlockControlsAndResetPasswordInfoText();
        
        void ShowMessageBoxSuccessWithoutRestart();

        void SetUserNameTextbox();

        void ShowInvalidUserNameMessage();

        void ShowPasswordCannotBeChangedForGuestUserMessage();

        void EnableOkButton(bool enable);

        void SetErrorProvider(bool match);
    }
}
