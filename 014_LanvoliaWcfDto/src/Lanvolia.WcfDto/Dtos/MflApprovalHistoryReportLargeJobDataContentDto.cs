/*
 * Payload of the MflApprovalHistory report, tag 10 under LargeJobDataContentDto, holding a list of
 * node-device link history action entries grouped per node.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class MflApprovalHistoryReportLargeJobDataContentDto
        : LargeJobDataContentDto
    {
        #region Properties

        [DataMember(Order = 1)]
        public IList<NodeDeviceLinkHistoryActionEntryForNodeDto> NodeDeviceLinkHistoryActionsForNodes { get; set; }
        #endregion
    }
}
