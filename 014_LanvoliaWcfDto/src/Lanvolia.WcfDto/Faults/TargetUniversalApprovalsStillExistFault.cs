/*
 * Fault detail carrying the id of the reference universal approval whose target approvals still
 * exist.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Faults
{
    [DataContract]
    public class TargetUniversalApprovalsStillExistFault
    {
        [DataMember(Order = 1)]
        public int ReferenceUniversalApprovalId { get; set; }
    }
}
