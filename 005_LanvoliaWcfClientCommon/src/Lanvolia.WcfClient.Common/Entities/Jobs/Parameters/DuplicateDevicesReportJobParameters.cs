/*
 * Report input: manufacturer ids, an optional OEM id, and whether empty article numbers are
 * ignored.
 */
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.Parameters
{
    public class DuplicateDevicesReportJobParameters : JobParameters
    {
        public IList<int> ManufacturerIds { get; set; }
        public int? OemId { get; set; }
        public bool IgnoreEmptyArticleNumbers { get; set; }

    }
}
