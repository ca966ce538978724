/*
 * Ties one root filter condition tree to a grid, named by the GridType string.
 */
namespace Lanvolia.WcfClient.Common.Entities.Settings.FilterConditions
{
    public class CompleteGridExFilterInformation
    {
        public string GridType { get; set; }

        public FilterConditionInformation FilterConditionInformation { get; set; }
    }
}
