/*
 * Prism aggregator event whose payload is the DeviceClass that was saved.
 */
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Common.Events.Devices
{
    public class DeviceClassSavedEvent : CompositePresentationEvent<DeviceClass>
    {
    }
}
