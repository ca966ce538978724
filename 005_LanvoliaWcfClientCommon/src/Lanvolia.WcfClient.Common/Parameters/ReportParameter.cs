/*
 * Base for the report view parameters. It holds LargeJobData, a job id, the calling form and an
 * IsParameterInitialized flag. It also holds a nullable CompletedWithIssue, where null is a third
 * state beside true and false.
 */
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ReportParameter : IViewParameter
    {
        public LargeJobData LargeJobData { get; set; }
        public int JobId { get; set; }
        public object CallingForm { get; set; }
        public bool IsParameterInitialized { get; set; }
        public bool? CompletedWithIssue { get; set; }
    }
}
