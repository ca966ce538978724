/*
 * Extends ReportParameter with typed RequestForNewDeviceReportJobParameters as the report's
 * RequestParameters.
 */
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ReportRejectedDevicesParameter : ReportParameter
    {
        public RequestForNewDeviceReportJobParameters RequestParameters { get; set; }
    }
}
