/*
 * Declares the proxy configuration presenter. Its single method of its own handles the OK button.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IProxyConfigurationPresenter : IPresenter<IProxyConfigurationView>
    {
        #region Methods

        void OkButtonClicked();

        #endregion
    }
}
