/*
 * Prism aggregator event whose payload is a List of int holding the favorite nodes.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Common.Events.Nodes
{
    public class FavoriteNodesUpdatedEvent : CompositePresentationEvent<List<int>>
    {
    }
}
