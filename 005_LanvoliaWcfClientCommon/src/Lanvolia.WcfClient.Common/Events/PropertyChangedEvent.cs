/*
 * Prism aggregator event with an untyped object payload for property changes.
 */
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Common.Events
{
    public class PropertyChangedEvent : CompositePresentationEvent<object>
    {
    }
}
