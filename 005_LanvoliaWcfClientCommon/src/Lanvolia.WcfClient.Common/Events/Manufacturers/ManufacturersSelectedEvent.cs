/*
 * Prism aggregator event whose payload is a List of Manufacturer, carrying every selected
 * manufacturer together.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;

namespace Lanvolia.WcfClient.Common.Events.Manufacturers
{
    public class ManufacturersSelectedEvent : CompositePresentationEvent<List<Manufacturer>>
    {
    }
}
