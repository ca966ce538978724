/*
 * Holds only the LargeJobData token for the no chapter link report.
 */
using Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.Results
{
    public class NoChapterLinkReportJobResult : JobResult
    {
        public LargeJobData LargeJobData { get; set; }
    }
}
