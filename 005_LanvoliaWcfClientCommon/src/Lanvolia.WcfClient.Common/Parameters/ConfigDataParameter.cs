/*
 * Passes only the calling form to its view; it holds no other data.
 */
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ConfigDataParameter: IViewParameter
    {
        public object CallingForm { get; set; }
    }
}
