namespace Lanvolia.WcfClient.Common.Entities.PartsLists
{
    using System.Collections.Generic;
    using Lanvolia.Common;

    /// <summary>
    /// Response object holding parts list items together with their parts lists and nodes.
    /// </summary>
    public class PartsListItemsWithPartsListsAndNodesResponse
    {
        /// <summary>
        /// The parts list items.
        /// </summary>
        public List<PartsListItemWithPartsListAndNode> PartsListItems { get; set; }
    }
}
