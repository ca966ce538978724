/*
 * Prism aggregator event with a CompanyWithCompanyData payload, named for selection plus contact
 * data update.
 */
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.Companies;

namespace Lanvolia.WcfClient.Common.Events.Companies
{
    public class CompanySelectedAndCompanyContactDataUpdatedEvent : CompositePresentationEvent<CompanyWithCompanyData>
    {
    }
}
