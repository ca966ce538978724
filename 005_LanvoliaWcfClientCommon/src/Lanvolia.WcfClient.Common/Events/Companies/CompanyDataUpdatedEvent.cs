/*
 * Prism aggregator event whose payload is a CompanyData imported from the Manufacturers entities
 * namespace.
 */
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;

namespace Lanvolia.WcfClient.Common.Events.Companies
{
    public class CompanyDataUpdatedEvent : CompositePresentationEvent<CompanyData>
    {
    }
}
