/*
 * Report route with a job ID, large job data and a LockedDevicesReportJobParameters request. It
 * also has an IsParameterInitialized flag that starts false and a nullable CompletedWithIssue.
 */
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;
using Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData;

namespace Lanvolia.WcfClient.Common.Parameters.Routes
{
    public class RouteToReportLockedDevices : RouteToViewParameter
    {
        public LargeJobData LargeJobData { get; set; }
        public int JobID { get; set; }
        public LockedDevicesReportJobParameters RequestParameters { get; set; }
        public bool IsParameterInitialized { get; set; }
        public bool? CompletedWithIssue { get; set; }
    }
}
