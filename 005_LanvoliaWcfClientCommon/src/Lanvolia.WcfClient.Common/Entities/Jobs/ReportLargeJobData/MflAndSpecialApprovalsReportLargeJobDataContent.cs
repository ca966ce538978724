using Lanvolia.WcfClient.Common.Entities.Devices;

using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData
{
    /// <summary>
    /// Holds the data of the MFL and Special Approvals Analyzer which are stored in the database within
    /// the .AdditionalParameters as Json.
    /// </summary>
    public class MflAndSpecialApprovalsReportLargeJobDataContent : LargeJobDataContent
    {
        /// <summary>
        /// Declared as a List rather than an IList, unlike its sibling types. It stays null unless
        /// assigned.
        /// </summary>
        public List<ComposedDeviceWithNodeNameAndType> ComposedDevices { get; set; }
    }
}
