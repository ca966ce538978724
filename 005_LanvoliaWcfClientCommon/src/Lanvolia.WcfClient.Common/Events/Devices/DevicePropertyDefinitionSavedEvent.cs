/*
 * Prism aggregator event whose payload is a saved DevicePropertyDefinition from the device
 * properties entities.
 */
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;

namespace Lanvolia.WcfClient.Common.Events.Devices
{
    public class DevicePropertyDefinitionSavedEvent : CompositePresentationEvent<DevicePropertyDefinition>
    {
    }
}
