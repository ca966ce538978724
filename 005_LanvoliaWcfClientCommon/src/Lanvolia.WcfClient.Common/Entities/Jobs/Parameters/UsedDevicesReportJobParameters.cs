/*
 * Holds the inputs of a used devices report job: manufacturer ids, an optional date range, a node
 * id and a flag for including children.
 */
using System;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.Parameters
{
    public class UsedDevicesReportJobParameters : JobParameters
    {
        public IList<int> ManufacturerIds { get; set; }
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
        public int OnlyBeneathNodeId { get; set; }
        public bool IncludeChilds { get; set; }
    }
}
