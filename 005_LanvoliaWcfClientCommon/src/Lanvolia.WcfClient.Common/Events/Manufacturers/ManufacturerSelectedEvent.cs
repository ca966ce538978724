/*
 * Prism aggregator event whose payload is the single Manufacturer that was selected, delivered to
 * every subscriber.
 */
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Users;

namespace Lanvolia.WcfClient.Common.Events.Manufacturers
{
    public class ManufacturerSelectedEvent : CompositePresentationEvent<Manufacturer>
    {
    }
}
