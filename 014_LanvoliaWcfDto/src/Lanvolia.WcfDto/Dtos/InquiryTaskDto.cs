/*
 * A task variant that adds the id of the inquired task.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class InquiryTaskDto : TaskDto
    {
        [DataMember(Order = 1)] public int InquiredTaskId { get; set; }
    }
}
