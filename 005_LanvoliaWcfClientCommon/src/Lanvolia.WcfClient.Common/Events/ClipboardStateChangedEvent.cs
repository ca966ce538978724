/*
 * Prism aggregator event whose payload carries the new clipboard state.
 */
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.Clipboard;

namespace Lanvolia.WcfClient.Common.Events
{
    public class ClipboardStateChangedEvent : CompositePresentationEvent<ClipboardState>
    {
    }
}
