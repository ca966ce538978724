/*
 * Wraps one PartsListToReanalyze, where the multi-list variant holds PartsList items.
 */
using Lanvolia.WcfClient.Common.Entities.PartsLists;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.Parameters
{
    public class ReanalyzePartsListJobParameters : JobParameters
    {
        public PartsListToReanalyze PartsList { get; set; }
    }
}
