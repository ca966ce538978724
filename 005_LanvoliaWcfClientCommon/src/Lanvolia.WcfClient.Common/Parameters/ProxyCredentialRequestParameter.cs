/*
 * Holds a domain, user name and password for a proxy credential request, alongside the calling
 * form.
 */
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ProxyCredentialRequestParameter: IViewParameter
    {
        #region IViewParameter

        public string Domain { get; set; }

        public string Password { get; set; }

        public string Username { get; set; }

        public object CallingForm { get; set; }

        #endregion
    }
}
