/*
 * Holds two separate history lists for a node, device-link actions and universal-approval actions.
 * Neither list is preset, so either may arrive null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class NodeHistoryActionsDto
    {
        [DataMember(Order = 1)]
        public IList<NodeDeviceLinkHistoryActionEntryDto> NodeDeviceLinkHistoryActions { get; set; }

        [DataMember(Order = 2)]
        public IList<UniversalApprovalHistoryActionEntryDto> UniversalApprovalHistoryActions { get; set; }
    }
}
