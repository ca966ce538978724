/*
 * A change-log entry for a universal approval with creation and update times, the updating user's
 * name and the approval itself; unlike the action entry it has no change state or created-at time.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class UniversalApprovalHistoryEntryDto
    {
        [DataMember(Order = 1)]
        public DateTime ChangeLogDateCreated { get; set; }
        [DataMember(Order=2)]
        public DateTime ChangeLogDateUpdated { get; set; }
        [DataMember(Order = 3)]
        public string ChangeLogUserNameUpdated { get; set; }
        [DataMember(Order = 4)]
        public UniversalApprovalDto UniversalApproval { get; set; }
    }
}
