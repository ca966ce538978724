using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    /// <summary>
    /// Node or NodeId may identify the node. Nothing here requires one of them or checks that they
    /// agree.
    /// </summary>
    public class NodeDetailParameter: IViewParameter
    {
        public Node Node { get; set; }

        public object CallingForm { get; set; }

        /// <summary>
        /// If this is filled, the <c>Node</c>-Object does not have to be fully loaded. The node with the appropriate id will be loaded.
        /// </summary>
        public int? NodeId { get; set; }

        public bool EditMode { get; set; }
    }
}
