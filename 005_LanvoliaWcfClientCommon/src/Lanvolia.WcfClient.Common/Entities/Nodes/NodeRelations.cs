/*
 * Request and response for node relations. The request names a node and whether project usage is
 * wanted, and the response starts with an empty project list.
 */
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.Nodes
{
    public class NodeRelationRequest
    {
        public int NodeId { get; set; }

        public bool RequestUsedInProjects { get; set; }
    }

    public class NodeRelations
    {
        public NodeRelations()
        {
            UsedInProjects = new List<Node>();
        }


        public List<Node> UsedInProjects { get; set; }
    }
}
