/*
 * Prism aggregator event whose payload is an UpdateFinishedState from the entities namespace.
 */
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities;

namespace Lanvolia.WcfClient.Common.Events
{
    public class UpdateFinishedEvent : CompositePresentationEvent<UpdateFinishedState>
    {
    }
}
