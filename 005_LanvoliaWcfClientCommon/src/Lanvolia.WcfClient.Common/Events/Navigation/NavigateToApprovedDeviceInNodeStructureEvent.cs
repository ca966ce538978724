/*
 * Prism aggregator event with a string-to-int Dictionary payload; DeviceId lives on the event
 * instance, not in the payload.
 */
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;


namespace Lanvolia.WcfClient.Common.Events.Navigation
{
    public class NavigateToApprovedDeviceInNodeStructureEvent : CompositePresentationEvent<Dictionary<string,int>>
    {
        public int DeviceId { get; set; }
    }
}
