using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.Nodes
{
	/// <summary>
	/// ImportedNodes starts empty rather than null, so results from several sources can be appended
	/// directly.
	/// </summary>
	public class NodesImporterResult
	{
		public bool InvalidNodesTemplate { get; set; }
		public bool InvalidNodeTypesWereUsed { get; set; }
		public int NumberOfImportEntries { get; set; }
		/// <summary>
		/// List because of collecting informations from several sources
		/// </summary>
		public IList<ImportedNodeResult> ImportedNodes { get; set; } = new List<ImportedNodeResult>();
	}
}
