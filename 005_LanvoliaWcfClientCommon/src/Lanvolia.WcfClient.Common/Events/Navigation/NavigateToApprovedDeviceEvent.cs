/*
 * Prism aggregator event whose payload is an int identifying the target approved device.
 */
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Common.Events.Navigation
{
    public class NavigateToApprovedDeviceEvent : CompositePresentationEvent<int>
    {
    }
}
