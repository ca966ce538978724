/*
 * Pairs an imported Node with a list of UnknownMflIds.
 */
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.Nodes
{
	public class ImportedNodeResult
	{
		public Node Node { get; set; }
		public IList<int> UnknownMflIds { get; set; }
	}
}
