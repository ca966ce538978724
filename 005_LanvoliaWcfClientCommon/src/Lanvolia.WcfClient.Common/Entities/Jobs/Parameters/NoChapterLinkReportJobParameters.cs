/*
 * Manufacturer ids plus OnlyBeneathNodeId, a non-nullable int that is 0 when unset.
 */
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.Parameters
{
    public class NoChapterLinkReportJobParameters : JobParameters
    {
        public IList<int> ManufacturerIds { get; set; }
        public int OnlyBeneathNodeId { get; set; }
    }
}
