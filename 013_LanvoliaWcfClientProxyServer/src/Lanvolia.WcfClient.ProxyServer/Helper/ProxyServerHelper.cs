/*
 * Applies proxy settings process-wide by replacing WebRequest.DefaultWebProxy and adjusting
 * ServicePointManager, and supplies proxy credentials on demand. Initialization stores the config,
 * picks a proxy from the access type and attaches a fresh CredentialCacheProvider. That provider's
 * callback returns the default Windows credentials for negotiate, NTLM and Kerberos. For basic or
 * digest it asks CredentialRequest subscribers once and keeps their answer. HandleException
 * recognises a 407 proxy-authentication failure, reinitializes to drop cached credentials, and
 * asks the caller to retry only when basic credentials had been obtained.
 */
using Lanvolia.WcfClient.Common.Configuration;
using Lanvolia.WcfClient.ProxyServer.EventArgs;
using Lanvolia.WcfClient.ProxyServer.Interfaces;
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Lanvolia.WcfClient.ProxyServer.Helper
{
    public class ProxyServerHelper : IProxyServerHelper
    {
        private const int DefaultProxyPort = 8080;
        private NetworkCredential _basicProxyCredentials;
        private CredentialCacheProvider _credentialCacheProvider;
        private ProxyConfig _proxyConfig;

        public delegate void CredentialRequestEventHandler(object sender, CredentialRequestEventArgs e);
        public delegate void ConnectionErrorEventHandler(object sender, ConnectionErrorEventArgs e);

        public event CredentialRequestEventHandler CredentialRequest;
        public event ConnectionErrorEventHandler ConnectionError;

        /// <summary>
        /// ex must be non-null. Example: an inner WebException carrying 407 with a cached basic
        /// credential gives retry true and sets ex to null, so the caller drops the error. With no
        /// cached credential, retry stays false and ex is kept. Any other exception leaves both
        /// untouched and skips reinitialization.
        /// </summary>
        public void HandleException(ref Exception ex, out bool retry)
        {
            retry = false;
            if (ex.InnerException is WebException webException
                && webException.Status == WebExceptionStatus.ProtocolError
                && ((HttpWebResponse)webException.Response).StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
            {
                retry = true;
                if (_basicProxyCredentials == null)
                    retry = false;
                else
                    ex = null;
                // Reinitializing clears _basicProxyCredentials and builds an empty credential
                // cache, so the next challenge raises CredentialRequest again instead of replaying
                // the rejected credential.
                ReInitializeProxy();
            }
        }

        public bool InitializeProxy(ProxyConfig proxyConfiguration)
        {
            _proxyConfig = proxyConfiguration;
            // Enables TLS 1.0, 1.1 and 1.2 for all later connections in the process. This is set
            // again on every call.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                                                   SecurityProtocolType.Tls11 |
                                                   SecurityProtocolType.Tls12;
            // Each call adds another handler that accepts a server certificate only when there are
            // no policy errors.
            ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            return InitializeProxy();
        }

        /// <summary>
        /// Reapplies the last configuration, or defaults when none was set, which also resets the
        /// cached basic credentials.
        /// </summary>
        public bool ReInitializeProxy()
        {
            if (_proxyConfig == null)
                _proxyConfig = new ProxyConfig();
            return InitializeProxy(_proxyConfig);
        }

        protected void OnConnectionError(ConnectionErrorEventArgs e)
        {
            ConnectionError?.Invoke(this, e);
        }

        protected void OnCredentialRequest(CredentialRequestEventArgs e)
        {
            CredentialRequest?.Invoke(this, e);
        }

        private void GetCredentials(string authType, ref NetworkCredential credentials)
        {
            // Scheme names match case-insensitively. Any other scheme leaves credentials null, so
            // nothing is cached for it.
            switch (authType.ToLower())
            {
                case "negotiate":
                case "ntlm":
                case "kerberos":
                    credentials = (NetworkCredential)CredentialCache.DefaultCredentials;
                    break;
                case "digest":
                case "basic":
                    // The first basic or digest challenge after initialization raises
                    // CredentialRequest, and its answer is reused for later challenges until
                    // reinitialization. A null answer leaves the field null, so the next challenge
                    // asks again.
                    if (_basicProxyCredentials == null)
                    {
                        var e = new CredentialRequestEventArgs { AuthType = authType };
                        OnCredentialRequest(e);
                        _basicProxyCredentials = e.Credential;
                    }
                    credentials = _basicProxyCredentials;
                    break;
            }
        }

        private CredentialCacheProvider InitializeCredentials()
        {
            // Detaches the old provider's callback so a discarded cache no longer calls into this
            // helper. A new, empty provider is then always built.
            if (_credentialCacheProvider != null)
            {
                _credentialCacheProvider.OnGetCredentials -= GetCredentials;
                _credentialCacheProvider = null;
            }
            if (_credentialCacheProvider == null)
            {
                _credentialCacheProvider = new CredentialCacheProvider();
                _credentialCacheProvider.OnGetCredentials += GetCredentials;
            }
            return _credentialCacheProvider;
        }

        private bool InitializeProxy()
        {
            // Cleared first so credentials from a previous configuration are not reused.
            _basicProxyCredentials = null;
            ServicePointManager.Expect100Continue = _proxyConfig.Expect100Continue;
            IWebProxy proxy;
            switch (_proxyConfig.AccessType)
            {
                case ProxyAccessType.Direct:
                    proxy = null;
                    break;
                case ProxyAccessType.Custom:
                    // A missing or non-numeric port, such as "abc", falls back to 8080.
                    if (!int.TryParse(_proxyConfig.Port, out int port))
                        port = DefaultProxyPort;
                    try
                    {
                        // A server string that cannot form a URI throws UriFormatException, and
                        // the current default proxy is then kept.
                        proxy = new WebProxy(_proxyConfig.Server, port);
                    }
                    catch (UriFormatException)
                    {
                        proxy = WebRequest.DefaultWebProxy;
                    }
                    break;
                case ProxyAccessType.System:
                    proxy = WebRequest.GetSystemWebProxy();
                    break;
                default:
                    proxy = WebRequest.DefaultWebProxy;
                    break;
            }
            // Direct leaves proxy null, and assigning null to DefaultWebProxy sends requests
            // without a proxy.
            if (proxy != null)
            {
                proxy.Credentials = InitializeCredentials();
            }
            WebRequest.DefaultWebProxy = proxy;
            return true;
        }
    }
}
