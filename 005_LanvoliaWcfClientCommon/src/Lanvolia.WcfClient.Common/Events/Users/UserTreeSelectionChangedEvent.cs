/*
 * Prism aggregator event whose payload is a single int for the new tree selection.
 */
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Common.Events.Users
{
    public class UserTreeSelectionChangedEvent : CompositePresentationEvent<int>
    {
    }
}
