/*
 * A task tied to a parts list: TaskDto plus the parts list id, which the DataContractSerializer
 * writes after the base members.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class PartsListNotificationTaskDto : TaskDto
    {
        [DataMember(Order = 1)]
        public int PartsListId { get; set; }
    }
}
