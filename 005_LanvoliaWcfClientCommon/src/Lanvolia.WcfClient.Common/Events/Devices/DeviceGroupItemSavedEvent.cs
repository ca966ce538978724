/*
 * Prism aggregator event whose payload is a saved DeviceGroupItem entity.
 */
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Common.Events.Devices
{
    public class DeviceGroupItemSavedEvent : CompositePresentationEvent<Entities.Devices.DeviceGroupItem>
    {
    }
}
