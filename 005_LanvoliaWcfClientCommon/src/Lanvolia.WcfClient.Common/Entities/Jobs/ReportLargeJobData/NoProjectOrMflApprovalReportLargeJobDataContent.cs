using Lanvolia.WcfClient.Common.Entities.Devices;

using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData
{
    /// <summary>
    /// Holds the data of the No Project Or MFL Analyzer which is stored in the database within
    /// the .AdditionalParameters as Json.
    /// </summary>
    public class NoProjectOrMflApprovalReportLargeJobDataContent : LargeJobDataContent
    {
        /// <summary>
        /// Null unless assigned. This class never creates an empty list for readers.
        /// </summary>
        public IList<ComposedDevice> ComposedDevices { get; set; }
    }
}
