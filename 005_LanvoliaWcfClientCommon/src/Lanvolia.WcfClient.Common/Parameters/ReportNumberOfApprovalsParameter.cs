/*
 * Extends ReportParameter with typed NumberOfApprovalsReportJobParameters as the report's
 * RequestParameters.
 */
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ReportNumberOfApprovalsParameter : ReportParameter
    {
        public NumberOfApprovalsReportJobParameters RequestParameters { get; set; }
    }
}
