using Lanvolia.WcfClient.Common.Entities.Devices;

using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData
{
    /// <summary>
    /// Holds the data of the Missing Documents Analyzer which is stored in the database within
    /// the .AdditionalParameters as Json.
    /// </summary>
    public class MissingDocumentsReportLargeJobDataContent : LargeJobDataContent
    {
        /// <summary>
        /// Null unless assigned. Nothing here creates an empty list, so readers must allow for
        /// null.
        /// </summary>
        public IList<DeviceWithNeglectedDocumentInformation> ApprovedDevicesAnalyzerInformation { get; set; }
    }
}
