/*
 * Passes the GridEx grid as a plain object, plus the calling form.
 */
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class FieldChooserParameter: IViewParameter
    {
        public object GridEx { get; set; }

        public object CallingForm { get; set; }
    }
}
