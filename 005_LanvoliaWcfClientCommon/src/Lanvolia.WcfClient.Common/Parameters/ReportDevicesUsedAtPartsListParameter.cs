/*
 * Extends ReportParameter with typed UsedDevicesReportJobParameters as the report's
 * RequestParameters.
 */
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ReportDevicesUsedAtPartsListParameter : ReportParameter
    {
        public UsedDevicesReportJobParameters RequestParameters { get; set; }
    }
}
