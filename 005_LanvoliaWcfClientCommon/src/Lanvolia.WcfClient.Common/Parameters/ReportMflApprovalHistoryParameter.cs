/*
 * Extends ReportParameter with typed MflApprovalHistoryReportJobParameters as the report's
 * RequestParameters.
 */
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ReportMflApprovalHistoryParameter : ReportParameter
    {
        public MflApprovalHistoryReportJobParameters RequestParameters { get; set; }
    }

}
