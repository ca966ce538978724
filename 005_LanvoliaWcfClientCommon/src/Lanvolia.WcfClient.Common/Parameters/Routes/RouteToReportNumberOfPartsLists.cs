/*
 * Holds job data, a job id, NumberOfPartsListsReportJobParameters and an initialization flag for
 * routing to this report.
 */
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;
using Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData;

namespace Lanvolia.WcfClient.Common.Parameters.Routes
{
    public class RouteToReportNumberOfPartsLists : RouteToViewParameter
    {
        public LargeJobData LargeJobData { get; set; }

        public int JobID { get; set; }

        public NumberOfPartsListsReportJobParameters RequestParameters { get; set; }

        public bool IsParameterInitialized { get; set; }

        /// <summary>
        /// Being nullable, it has a third state, null, besides true and false.
        /// </summary>
        public bool? CompletedWithIssue { get; set; }
    }
}
