/*
 * Carries only the calling form and no parts-list data.
 */
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ShowPartsListEditorParameter: IViewParameter
    {
        public object CallingForm { get; set; }
    }
}
