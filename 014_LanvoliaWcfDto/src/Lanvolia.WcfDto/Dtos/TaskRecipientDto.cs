/*
 * A task recipient: the user and whether that user is the default recipient.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class TaskRecipientDto
    {
        [DataMember(Order = 1)]
        public UserDto User { get; set; }

        [DataMember(Order = 2)]
        public bool IsDefault { get; set; }
    }
}
