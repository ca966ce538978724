/*
 * Prism aggregator event whose payload is a List of ComposedDevice, so subscribers receive every
 * selected device at once.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Common.Events.Devices
{
    public class DevicesSelectedEvent : CompositePresentationEvent<List<ComposedDevice>>
    {
    }
}
