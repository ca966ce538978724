/*
 * Bundles lists of composed devices, universal approvals and the nodes listed for those approvals
 * into one data contract, serialized in Order 1 to 3.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class ApprovedDevicesAnalyzerInformationDto
    {
        [DataMember(Order = 1)]
        public IList<ComposedDeviceDto> Devices { get; set; }

        [DataMember(Order = 2)]
        public IList<UniversalApprovalDto> UniversalApprovals { get; set; }

        [DataMember(Order = 3)]
        public IList<NodeDto> NodesForUniversalApprovals { get; set; }
    }
}
