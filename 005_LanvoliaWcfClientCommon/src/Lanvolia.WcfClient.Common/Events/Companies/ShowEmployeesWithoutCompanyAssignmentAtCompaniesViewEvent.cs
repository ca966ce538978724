/*
 * Prism aggregator event whose payload is a single bool flag.
 */
namespace Lanvolia.WcfClient.Common.Events.Companies
{
  using Microsoft.Practices.Prism.Events;

  public class ShowEmployeesWithoutCompanyAssignmentAtCompaniesViewEvent : CompositePresentationEvent<bool>
  {
  }
}
