/*
 * Prism aggregator event whose payload is a System.Net NetworkCredential for a proxy.
 */
using System.Net;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Common.Events
{
    public class ProxyCredentialRequestEvent : CompositePresentationEvent<NetworkCredential>
    {
    }
}
