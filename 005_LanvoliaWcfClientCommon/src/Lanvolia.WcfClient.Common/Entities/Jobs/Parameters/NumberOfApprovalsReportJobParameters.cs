/*
 * Manufacturer ids and OnlyBeneathNodeId; the node id is not nullable and defaults to 0.
 */
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.Parameters
{
    public class NumberOfApprovalsReportJobParameters : JobParameters
    {
        public IList<int> ManufacturerIds { get; set; }
        public int OnlyBeneathNodeId { get; set; }
    }
}
