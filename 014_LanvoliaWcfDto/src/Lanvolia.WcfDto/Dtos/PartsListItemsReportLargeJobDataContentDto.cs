/*
 * Payload of the PartsListItems report, tag 12 under LargeJobDataContentDto. It uses concrete List
 * members: one for parts list item rows and one for order list item rows, matching the parameters'
 * ExportAsOrderListItems choice.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class PartsListItemsReportLargeJobDataContentDto
        : LargeJobDataContentDto
    {
        #region Properties

        [DataMember(Order = 1)]
        public List<NodeWithPartsListsAndPartsListItemsDto> NodesWithPartsListsAndPartsListItems { get; set; }

        [DataMember(Order = 2)]
        public List<NodeWithPartsListsAndOrderListItemsDto> NodesWithPartsListsAndOrderListItems { get; set; }

        #endregion
    }
}
