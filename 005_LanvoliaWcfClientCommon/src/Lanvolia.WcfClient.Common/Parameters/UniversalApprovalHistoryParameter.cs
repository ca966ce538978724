/*
 * Extends the detail parameter with a second approval, HistoryUniversalApproval, so both approvals
 * travel together.
 */
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;


namespace Lanvolia.WcfClient.Common.Parameters
{
    public class UniversalApprovalHistoryParameter : UniversalApprovalDetailParameter
    {
        public UniversalApproval HistoryUniversalApproval { get; set; }
    }
}
