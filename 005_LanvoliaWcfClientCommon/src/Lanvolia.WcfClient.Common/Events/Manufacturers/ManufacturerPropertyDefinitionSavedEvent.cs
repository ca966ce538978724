/*
 * Prism aggregator event whose payload is the saved ManufacturerPropertyDefinition from the
 * manufacturers entities.
 */
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;

namespace Lanvolia.WcfClient.Common.Events.Manufacturers
{
    public class ManufacturerPropertyDefinitionSavedEvent : CompositePresentationEvent<ManufacturerPropertyDefinition>
    {
    }
}
