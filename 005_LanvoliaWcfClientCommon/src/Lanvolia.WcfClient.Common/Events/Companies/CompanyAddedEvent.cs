/*
 * Prism aggregator event whose payload is a CompanyWithCompanyData from the entities namespace.
 */
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Common.Events.Companies
{
    public class CompanyAddedEvent : CompositePresentationEvent<Entities.Companies.CompanyWithCompanyData>
    {
    }
}
