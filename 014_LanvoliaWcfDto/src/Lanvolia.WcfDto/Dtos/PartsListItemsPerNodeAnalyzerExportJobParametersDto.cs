/*
 * Job parameters for a parts list export beneath one node. They hold an optional From/To date
 * window, two behaviour switches, and separate GUI and data language strings.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class PartsListItemsPerNodeAnalyzerExportJobParametersDto : JobParametersDto
    {
        /// <summary>
        /// A non-nullable int, so an unset value arrives as 0.
        /// </summary>
        [DataMember(Order = 1)]
        public int OnlyBeneathNodeId { get; set; }
        [DataMember(Order = 2)]
        public DateTime? From { get; set; }
        [DataMember(Order = 3)]
        public DateTime? To { get; set; }
        [DataMember(Order = 4)]
        public bool ExpandDeviceGroups { get; set; }
        [DataMember(Order = 5)]
        public bool ExportAsOrderListItems { get; set; }
        [DataMember(Order = 6)]
        public String GuiLanguage { get; set; }
        [DataMember(Order = 7)]
        public String DataLanguage { get; set; }
    }
}
