/*
 * Returns a list of nodes together with a separate list of chooseable node ids.
 */
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.Nodes
{
    public class SelectNodeResponse
    {
        public List<Node> Nodes { get; set; }

        public List<int> ChooseableNodeIds { get; set; }
    }
}
