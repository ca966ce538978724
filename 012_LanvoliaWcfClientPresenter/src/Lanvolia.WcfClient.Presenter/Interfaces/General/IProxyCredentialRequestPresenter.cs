/*
 * Declares the proxy credential presenter. CheckInputFields sits next to the OK and Cancel button
 * handlers.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IProxyCredentialRequestPresenter : IPresenter<IProxyCredentialRequestView>
    {
        #region Methods

        void CancelButtonClicked();

        void CheckInputFields();

        void OkButtonClicked();

        #endregion
    }
}
