/*
 * Extends ReportParameter with typed DuplicateDevicesReportJobParameters as the report's
 * RequestParameters. It adds no other state.
 */
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ReportDuplicateDevicesParameter : ReportParameter
    {
        public DuplicateDevicesReportJobParameters RequestParameters { get; set; }
    }
}
