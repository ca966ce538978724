/*
 * Fault detail carrying a node id and an optional device id, which is null when no device is
 * given.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Faults
{
    [DataContract]
    public class DeviceIsAlreadyApprovedByUniversalApprovalFault
    {
        [DataMember(Order = 1)]
        public int NodeId { get; set; }
        [DataMember(Order = 2)]
        public int? DeviceId { get; set; }
    }
}
