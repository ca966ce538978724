/*
 * Server-side file information that adds an update state and a flag for files essential to the
 * application; protobuf-net reaches it as subtype tag 2.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    using Lanvolia.WcfDto.Enums;

    [DataContract]

    public class ServerFileInformationDto : FileInformationDto
    {
        [DataMember(Order = 1)]
        public UpdateStateEnum UpdateState { get; set; }

        [DataMember(Order = 2)]
        public bool IsEssentialForApplication { get; set; }
    }

}
