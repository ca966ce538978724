/*
 * Data contract that inherits the node task request unchanged, adding no members.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
    [DataContract]
    public class CreateMflTaskRequestDto : CreateNodeTaskRequestDto
    {
    }
}
