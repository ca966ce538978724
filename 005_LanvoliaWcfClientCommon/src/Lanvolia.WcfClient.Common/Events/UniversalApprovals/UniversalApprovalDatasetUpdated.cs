/*
 * Prism aggregator event whose payload is the UniversalApproval dataset that was updated after an
 * edit.
 */
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;

namespace Lanvolia.WcfClient.Common.Events.UniversalApprovals
{
    public class UniversalApprovalDatasetUpdated : CompositePresentationEvent<UniversalApproval>
    {
    }
}
