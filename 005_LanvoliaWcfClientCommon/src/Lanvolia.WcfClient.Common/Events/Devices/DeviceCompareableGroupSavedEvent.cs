/*
 * Prism aggregator event whose payload is a saved DeviceComparableGroup entity.
 */
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Common.Events.Devices
{
    public class DeviceCompareableGroupSavedEvent : CompositePresentationEvent<Entities.Devices.DeviceComparableGroup>
    {
    }
}
