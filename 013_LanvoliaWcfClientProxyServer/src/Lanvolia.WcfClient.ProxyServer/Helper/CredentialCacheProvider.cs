/*
 * Extends the framework credential cache so that a lookup that finds nothing asks subscribers for
 * a credential through a ref callback. Any non-null answer is then stored under the same host,
 * port and scheme or URI key, so later lookups are served from the cache. Both interface
 * implementations follow the same look up, ask, store order. FireGetCredentials swallows any
 * exception from a handler and leaves the credential as the handler last set it.
 */
using System;
using System.Net;

namespace Lanvolia.WcfClient.ProxyServer.Helper
{
    public class CredentialCacheProvider : CredentialCache, ICredentialsByHost, ICredentials
    {
        public delegate void GetCredentials(string authType, ref NetworkCredential credentials);
        public event GetCredentials OnGetCredentials;

        NetworkCredential ICredentialsByHost.GetCredential(string host, int port, string authenticationType)
        {
            NetworkCredential credential = GetCredential(host, port, authenticationType);
            if (credential == null)
            {
                FireGetCredentials(authenticationType, ref credential);
                if (credential != null)
                    Add(host, port, authenticationType, credential);
            }
            return credential;
        }

        NetworkCredential ICredentials.GetCredential(Uri uri, string authType)
        {
            // This resolves to the inherited public lookup, not to this explicit implementation,
            // so there is no recursion.
            NetworkCredential credential = GetCredential(uri, authType);
            if (credential == null)
            {
                FireGetCredentials(authType, ref credential);
                if (credential != null)
                    Add(uri, authType, credential);
            }
            return credential;
        }

        public void FireGetCredentials(string authType, ref NetworkCredential credentials)
        {
            if (OnGetCredentials != null)
            {
                try
                {
                    OnGetCredentials(authType, ref credentials);
                }
                catch (Exception)
                {
                    // ignore
                }
            }
        }
    }
}
