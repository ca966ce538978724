using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Users
{
    /// <summary>
    ///     This interface declares the members of the presenter that the view can invoke. This is an extended version of
    ///     the MVP pattern known as Passive View
    ///     http://martinfowler.com/eaaDev/uiArchs.html). Whether to adhere to a strictly clean MVP approach or opt for
    ///     some pragmatism trading this purity for simplicity is up to the developer/architect.
    ///     For simplicity sake we have gone for non-strict MVP.
    /// </summary>
    public interface IChangePasswordPresenter : IPresenter<IChangePasswordView>
    {
        bool IsUserLoggedIn { get; }

        /// <summary>
        /// The results come back through the two out flags. C# requires both to be assigned
        /// whenever the method returns normally, so callers can read them after the call.
        /// </summary>
        void ChangePassword(string currentPwd, string newPwd, out bool isPasswordPolicyFullfilled, out bool isUserNameValid);

        void StopTimer();

        void CheckIfOkButtonCanBeEnabled();
    }
}
