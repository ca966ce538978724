/*
 * Report route holding a job ID, large job data and a NoChapterLinkReportJobParameters request. It
 * also holds an initialization flag that starts false and a three-state nullable
 * CompletedWithIssue.
 */
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;
using Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData;

namespace Lanvolia.WcfClient.Common.Parameters.Routes
{
    public class RouteToReportDevicesWithoutChapterLink : RouteToViewParameter
    {
        public LargeJobData LargeJobData { get; set; }
        public int JobID { get; set; }
        public bool IsParameterInitialized { get; set; }
        public NoChapterLinkReportJobParameters RequestParameters { get; set; }
        public bool? CompletedWithIssue { get; set; }
    }
}
