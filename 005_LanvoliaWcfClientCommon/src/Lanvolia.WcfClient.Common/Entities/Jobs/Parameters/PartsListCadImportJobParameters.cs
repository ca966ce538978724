/*
 * CAD import input wraps a PartsListToImportInCad, which carries the parts list name and a node
 * id.
 */
namespace Lanvolia.WcfClient.Common.Entities.Jobs.Parameters
{
    public class PartsListCadImportJobParameters : JobParameters
    {
        public PartsListToImportInCad PartsList { get; set; }
    }

    public class PartsListToImportInCad
    {
        public string PartsListName { get; set; }
        public int NodeId { get; set; }
    }
}
