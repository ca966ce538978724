/*
 * Counts of device request tasks, in total and by state: canceled, done, rejected, and in process
 * on the recipient or sender side. Each count is its own settable member, and none is computed
 * from the others in this class.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class RequestDeviceTaskSummaryDto
    {
        [DataMember(Order = 1)]
        public int NumberOfAllTasks { get; set; }
        [DataMember(Order = 2)]
        public int NumberOfCanceledTasks { get; set; }
        [DataMember(Order = 3)]
        public int NumberOfDoneTasks { get; set; }
        [DataMember(Order = 4)]
        public int NumberOfInProcessRecipientTasks { get; set; }
        [DataMember(Order = 5)]
        public int NumberOfRejectedTasks { get; set; }
        [DataMember(Order = 6)]
        public int NumberOfInProcessSenderTasks { get; set; }
    }
}
