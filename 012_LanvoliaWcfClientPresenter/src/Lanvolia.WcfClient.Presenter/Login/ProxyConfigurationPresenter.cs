/*
 * Edits the stored proxy settings. When the view loads, it shows whatever the loader returns, and
 * OK both persists the view's configuration and applies it through the proxy helper.
 */
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Lanvolia.WcfClient.ProxyServer.Interfaces;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;

namespace Lanvolia.WcfClient.Presenter.Login
{
    public class ProxyConfigurationPresenter : SessionPresenter<IProxyConfigurationView>, IProxyConfigurationPresenter
    {
        private readonly IProxyServerHelper _proxyServerHelper;
        private readonly IProxyConfigLoader _proxyConfigLoader;
      
        public ProxyConfigurationPresenter(IApplicationContextProvider applicationContextProvider, IProxyServerHelper proxyServerHelper, IShowMessage showMessage, IProxyConfigLoader proxyConfigLoader) : base(applicationContextProvider, showMessage)
        {
            _proxyServerHelper = proxyServerHelper;
            _proxyConfigLoader = proxyConfigLoader;
        }

        public void OkButtonClicked()
        {
            // Save runs first, so if InitializeProxy throws, the edited settings are already
            // stored; if Save throws, the proxy is not reinitialized.
            _proxyConfigLoader.Save(View.ProxyConfiguration);
            _proxyServerHelper.InitializeProxy(View.ProxyConfiguration);
        }

        public override void OnViewLoaded()
        {
            // Set before base.OnViewLoaded so that the view has a configuration to bind from the
            // start.
            View.ProxyConfiguration = _proxyConfigLoader.LoadOrCreateNew();
            base.OnViewLoaded();
        }

   
    }
}
