/*
 * Holds the inputs of a parts list items report job: a node id, an optional date range, two export
 * switches, and the GUI and data languages.
 */
using System;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.Parameters
{
    public class PartsListItemsReportJobParameters : JobParameters
    {
        public int OnlyBeneathNodeId { get; set; }
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
        public bool ExpandDeviceGroups { get; set; }
        public bool ExportAsOrderListItems { get; set; }
        public string GuiLanguage { get; set; }
        public string DataLanguage { get; set; }
    }
}
