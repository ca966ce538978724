/*
 * Extends ReportParameter with typed NoProjectOrMflApprovalReportJobParameters as the report's
 * RequestParameters.
 */
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ReportDevicesWithoutProjectOrMflLinkParameter : ReportParameter
    {
        public NoProjectOrMflApprovalReportJobParameters RequestParameters { get; set; }
    }
}
