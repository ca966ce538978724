/*
 * One change-log action for a universal approval: its change state, timestamps, the updating
 * user's name and the approval snapshot.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class UniversalApprovalHistoryActionEntryDto
    {
        [DataMember(Order=2)]
        public string ChangeLogChangeState { get; set; }
        [DataMember(Order=3)]
        public DateTime ChangeLogCreatedAt { get; set; }
        [DataMember(Order=4)]
        public DateTime ChangeLogDateCreated { get; set; }
        [DataMember(Order=5)]
        public DateTime ChangeLogDateUpdated { get; set; }
        /// <summary>
        /// Data order follows Order, not declaration: UniversalApproval at 6 is written before this
        /// member at 7, and no member uses Order 1.
        /// </summary>
        [DataMember(Order=7)]
        public string ChangeLogUserNameUpdated { get; set; }
        [DataMember(Order=6)]
        public UniversalApprovalDto UniversalApproval { get; set; }
    }
}
