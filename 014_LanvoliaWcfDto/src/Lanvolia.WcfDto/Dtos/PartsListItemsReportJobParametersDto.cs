using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// ExpandDeviceGroups and ExportAsOrderListItems default to false when a caller omits them.
    /// </summary>
    [DataContract]
    [Serializable]
    public class PartsListItemsReportJobParametersDto
        : JobParametersDto
    {
        #region Properties

        /// <summary>
        /// Unset arrives as 0, since the type is non-nullable.
        /// </summary>
        [DataMember(Order = 1)]
        public int OnlyBeneathNodeId { get; set; }

        /// <summary>
        /// Nullable bounds; code reading them cannot assume either is set.
        /// </summary>
        [DataMember(Order = 2)]
        public DateTime? From { get; set; }

        [DataMember(Order = 3)]
        public DateTime? To { get; set; }

        /// <summary>
        /// Liefert (sofern gesetzt) die DeviceGroups aufgefächert.
        /// </summary>
        [DataMember(Order = 4)]
        public bool ExpandDeviceGroups { get; set; }

        /// <summary>
        /// Gibt an ob die Daten als Bestellpositionen statt als Stücklistenpositionen exportiert werden sollen.
        /// </summary>
        [DataMember(Order = 5)]
        public bool ExportAsOrderListItems { get; set; }

        /// <summary>
        /// Legt das Anzeigeformat für die Stücklistenpositionen fest.
        /// </summary>
        [DataMember(Order = 6)]
        public string GuiLanguage { get; set; }

        /// <summary>
        /// Legt das Anzeigeformat für die Stücklistenpositionen fest.
        /// </summary>
        [DataMember(Order = 7)]
        public string DataLanguage { get; set; }
        #endregion
    }
}
