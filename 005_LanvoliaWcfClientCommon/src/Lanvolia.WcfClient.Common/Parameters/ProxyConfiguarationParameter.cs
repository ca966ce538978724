/*
 * Passes only the calling form; it holds no proxy settings itself.
 */
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ProxyConfiguarationParameter: IViewParameter
    {
        public object CallingForm { get; set; }
    }
}
