/*
 * Report input: manufacturer ids, an optional OEM id, and whether locked or erroneous devices are
 * skipped.
 */
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.Parameters
{
    public class MissingDocumentsReportJobParameters : JobParameters
    {
        public IList<int> ManufacturerIds { get; set; }
        public int? OemId { get; set; }
        public bool IgnoreLockedOrErroneousDevices { get; set; }
    }
}
