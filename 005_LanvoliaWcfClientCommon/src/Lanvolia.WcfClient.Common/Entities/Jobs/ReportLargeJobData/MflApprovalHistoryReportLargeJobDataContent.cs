using Lanvolia.WcfClient.Common.Entities.NodeLinks;

using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData
{
    /// <summary>
    /// Holds the data of the MFL Approval History Analyzer which is stored in the database within
    /// the .AdditionalParameters as Json.
    /// </summary>
    public class MflApprovalHistoryReportLargeJobDataContent : LargeJobDataContent
    {
        /// <summary>
        /// Null unless assigned. Nothing here creates an empty list, so readers must allow for
        /// null.
        /// </summary>
        public IList<NodeDeviceLinkHistoryActionEntryForNode> NodeDeviceLinkHistoryActionsForNodes { get; set; }
    }
}
