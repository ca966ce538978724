/*
 * Abstracts the proxy helper so callers can configure the process-wide proxy, retry after
 * proxy-authentication errors and subscribe to credential and connection-error events.
 */
using Lanvolia.WcfClient.Common.Configuration;
using Lanvolia.WcfClient.ProxyServer.Helper;
using System;

namespace Lanvolia.WcfClient.ProxyServer.Interfaces
{
    public interface IProxyServerHelper
    {
        event ProxyServerHelper.CredentialRequestEventHandler CredentialRequest;
        event ProxyServerHelper.ConnectionErrorEventHandler ConnectionError;
        void HandleException(ref Exception ex, out bool retry);
        bool InitializeProxy(ProxyConfig proxyConfiguration);
        bool ReInitializeProxy();
    }
}
