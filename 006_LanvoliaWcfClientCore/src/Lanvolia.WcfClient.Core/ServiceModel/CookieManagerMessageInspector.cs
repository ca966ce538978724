/*
 * As a WCF client message inspector, it keeps one CookieContainer for every channel it is attached
 * to. Before each request it writes the container's Cookie header for the channel's address into
 * the HTTP request property. After each reply it stores that reply's Set-Cookie header under the
 * same address, which comes back as the correlation state.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace Lanvolia.WcfClient.Core.ServiceModel
{
    /// <summary>
    /// Keeps the session of the Lanvolia server for all the client's channels: the cookies a server's answer sets
    /// (the session starts with the login) go with every later request to that server, whichever service it calls.
    /// </summary>
    public class CookieManagerMessageInspector : IClientMessageInspector
    {
        public static readonly CookieManagerMessageInspector Instance = new CookieManagerMessageInspector();

        private readonly CookieContainer _cookies = new CookieContainer();

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            Uri address = channel.RemoteAddress.Uri;
            string cookieHeader = _cookies.GetCookieHeader(address);
            if (!string.IsNullOrEmpty(cookieHeader))
            {
                object property;
                HttpRequestMessageProperty httpRequest;
                // An HTTP property already on the message is reused, so other headers set on it
                // stay; only its Cookie header is replaced.
                if (request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out property))
                {
                    httpRequest = (HttpRequestMessageProperty)property;
                }
                else
                {
                    httpRequest = new HttpRequestMessageProperty();
                    request.Properties.Add(HttpRequestMessageProperty.Name, httpRequest);
                }

                httpRequest.Headers[HttpRequestHeader.Cookie] = cookieHeader;
            }

            // Returned as the correlation state; AfterReceiveReply casts it back to Uri to know
            // which address the cookies belong to.
            return address;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            object property;
            // A null reply, or one without an HTTP response property, leaves the stored cookies as
            // they are.
            if (reply == null || !reply.Properties.TryGetValue(HttpResponseMessageProperty.Name, out property))
            {
                return;
            }

            string setCookie = ((HttpResponseMessageProperty)property).Headers[HttpResponseHeader.SetCookie];
            if (!string.IsNullOrEmpty(setCookie))
            {
                _cookies.SetCookies((Uri)correlationState, setCookie);
            }
        }
    }
}
