using Lanvolia.WcfClient.Common.Entities.PartsLists;


namespace Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData
{
    /// <summary>
    /// Holds the data of the PartsList Items Analyzer which are stored in the database within
    /// the .AdditionalParameters as Json.
    /// </summary>
    public class PartsListItemsReportLargeJobDataContent : LargeJobDataContent
    {
        /// <summary>
        /// Both properties share one response type. This one holds parts list items, and the next
        /// holds order list items.
        /// </summary>
        public PartsListItemsWithPartsListsAndNodesResponse NodesWithPartsListsAndPartsListItems { get; set; }
        public PartsListItemsWithPartsListsAndNodesResponse NodesWithPartsListsAndOrderListItems { get; set; }
    }
}
