/*
 * Event data in which a handler receives the requested authentication scheme and hands back a
 * credential.
 */
using System;
using System.Net;

namespace Lanvolia.WcfClient.ProxyServer.EventArgs
{
    public class CredentialRequestEventArgs : System.EventArgs
    {
        public String AuthType { get; set; }

        public NetworkCredential Credential { get; set; }
    }
}
