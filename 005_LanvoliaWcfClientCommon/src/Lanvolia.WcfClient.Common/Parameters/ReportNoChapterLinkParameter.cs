/*
 * Extends ReportParameter with typed NoChapterLinkReportJobParameters as RequestParameters. The
 * class name differs from the file name.
 */
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ReportDevicesWithoutChapterLinkParameter : ReportParameter
    {
        public NoChapterLinkReportJobParameters RequestParameters { get; set; }
    }
}
