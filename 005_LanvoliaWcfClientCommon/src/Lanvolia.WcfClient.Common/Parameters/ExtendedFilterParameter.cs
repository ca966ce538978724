/*
 * Hands a grid, typed as object, and the calling form to a view.
 */
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ExtendedFilterParameter: IViewParameter
    {
        public object Grid { get; set; }

        public object CallingForm { get; set; }
    }
}
