/*
 * CAD import result: the imported parts list together with a summary of item and device counts.
 */
using Lanvolia.WcfClient.Common.Entities.PartsLists;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.Results
{
    public class PartsListCadImportJobResult : JobResult
    {
        public PartsList ImportedPartsList { get; set; }
        public PartsListImportSummary Summary { get; set; }
    }
}
