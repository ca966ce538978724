/*
 * Prism aggregator event whose payload is the Node that was saved.
 */
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.Nodes;

namespace Lanvolia.WcfClient.Common.Events.Nodes
{
    public class NodeSavedEvent : CompositePresentationEvent<Node>
    {
    }
}
