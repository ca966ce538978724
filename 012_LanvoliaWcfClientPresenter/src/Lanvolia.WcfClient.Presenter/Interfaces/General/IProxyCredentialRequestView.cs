/*
 * Declares the credential view. Domain, user name and password are readable and writable strings,
 * and one switch enables the OK button.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IProxyCredentialRequestView : IView
    {
        #region Properties

        string Domain { get; set; }

        string Password { get; set; }

        string Username { get; set; }

        #endregion

        #region Methods

        void EnableOkButton(bool enable);

        #endregion
    }
}
