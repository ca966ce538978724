/*
 * Event data pairing a connection exception with a flag a handler can set to cancel.
 */
using System;

namespace Lanvolia.WcfClient.ProxyServer.EventArgs
{
    public class ConnectionErrorEventArgs : System.EventArgs
    {
        public Exception Exception { get; set; }

        public bool Cancel { get; set; }
    }
}
