using Lanvolia.WcfClient.Common.Entities.PartsLists;

using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData
{
    /// <summary>
    /// Holds the data of the Used Devices Analyzer which are stored in the database within
    /// the .AdditionalParameters as Json.
    /// </summary>
    public class UsedDevicesReportLargeJobDataContent : LargeJobDataContent
    {
        /// <summary>
        /// Null unless assigned. Readers must allow for a missing list.
        /// </summary>
        public IList<PartsListItem> PartsListItems { get; set; }
    }
}
