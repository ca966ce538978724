/*
 * Declares the proxy view. The whole setting moves as one ProxyConfig object in both directions.
 */
using Lanvolia.WcfClient.Common.Configuration;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IProxyConfigurationView : IView
    {
        #region Properties

        ProxyConfig ProxyConfiguration { get; set; }

        #endregion
    }
}
