/*
 * Extends ReportParameter with typed MflAndSpecialApprovalsReportJobParameters as the report's
 * RequestParameters.
 */
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ReportMflAndSpecialApprovalsParameter : ReportParameter
    {
        public MflAndSpecialApprovalsReportJobParameters RequestParameters { get; set; }
    }
}
