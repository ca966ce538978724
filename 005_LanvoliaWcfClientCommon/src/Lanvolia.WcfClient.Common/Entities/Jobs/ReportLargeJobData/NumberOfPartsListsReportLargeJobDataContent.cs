using Lanvolia.WcfClient.Common.Entities.PartsLists;

using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData
{
    /// <summary>
    /// Holds the data of the Number of PartsLists Analyzer which are stored in the database within
    /// the .AdditionalParameters as Json.
    /// </summary>
    public class NumberOfPartsListsReportLargeJobDataContent : LargeJobDataContent
    {
        /// <summary>
        /// Null unless assigned. Nothing here creates an empty list, so readers must allow for
        /// null.
        /// </summary>
        public IList<PartsListStatisticsPerNodeInformation> PartsListStatisticsPerNodeInformations { get; set; }
    }
}
