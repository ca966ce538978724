using Lanvolia.WcfClient.Common.Entities.Tasks;


namespace Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData
{
    /// <summary>
    /// Holds the data of the Request For New Device Analyzer which are stored in the database within
    /// the .AdditionalParameters as Json.
    /// </summary>
    public class RequestForNewDeviceReportLargeJobDataContent : LargeJobDataContent
    {
        /// <summary>
        /// Holds a single summary object, not a list like most content types.
        /// </summary>
        public RequestDeviceTaskSummary RequestDeviceTaskSummary { get; set; }
    }
}
