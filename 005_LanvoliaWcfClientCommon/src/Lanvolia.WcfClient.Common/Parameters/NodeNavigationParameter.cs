/*
 * Holds a node and the calling form, with the same shape as MflNavigationParameter.
 */
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class NodeNavigationParameter: IViewParameter
    {
        public Node Node { get; set; }

        public object CallingForm { get; set; }
    }
}
