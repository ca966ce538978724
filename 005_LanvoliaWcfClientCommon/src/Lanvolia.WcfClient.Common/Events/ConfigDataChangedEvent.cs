/*
 * Prism aggregator event whose payload is a ConfigDataKeys value naming the changed configuration.
 */
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.Settings;

namespace Lanvolia.WcfClient.Common.Events
{
    public class ConfigDataChangedEvent : CompositePresentationEvent<ConfigDataKeys>
    {
    }
}
