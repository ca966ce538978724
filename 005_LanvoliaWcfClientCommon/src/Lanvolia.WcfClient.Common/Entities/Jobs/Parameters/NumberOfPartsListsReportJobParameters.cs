/*
 * Holds the inputs of a parts list count report job: a node id to limit to and an optional date
 * range.
 */
using System;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.Parameters
{
    public class NumberOfPartsListsReportJobParameters : JobParameters
    {
        public int OnlyBeneathNodeId { get; set; }
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
    }
}
