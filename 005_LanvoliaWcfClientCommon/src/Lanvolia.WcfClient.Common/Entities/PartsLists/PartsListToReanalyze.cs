namespace Lanvolia.WcfClient.Common.Entities.PartsLists
{
    /// <summary>
    /// Minimal identity of a parts list to reanalyze. Id is a non-nullable int here, unlike the
    /// nullable PartsList.Id.
    /// </summary>
    public class PartsListToReanalyze
    {
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the parts list.
        /// </summary>
        public string PartsListName { get; set; }

        /// <summary>
        /// Gets or sets the node id.
        /// </summary>
        public int NodeId { get; set; }
    }
}
