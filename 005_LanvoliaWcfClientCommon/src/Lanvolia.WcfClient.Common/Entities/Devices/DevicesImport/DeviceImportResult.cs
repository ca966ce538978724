/*
 * Import outcome: per-row analysis results plus the names of columns that were not recognised.
 */
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.Devices.DevicesImport
{
    public class DeviceImportResult
    {
        #region Public Properties

        public IList<DeviceImportEntryAnalyzationInformation> DeviceImportEntryAnalyzationInformation { get; set; }

        public IList<string> UnknownColumns { get; set; }

        #endregion
    }
}
