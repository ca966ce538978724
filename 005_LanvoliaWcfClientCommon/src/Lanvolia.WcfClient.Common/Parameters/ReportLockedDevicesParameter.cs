/*
 * Extends ReportParameter with typed LockedDevicesReportJobParameters as the report's
 * RequestParameters.
 */
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ReportLockedDevicesParameter : ReportParameter
    {
        public LockedDevicesReportJobParameters RequestParameters { get; set; }
    }
}
