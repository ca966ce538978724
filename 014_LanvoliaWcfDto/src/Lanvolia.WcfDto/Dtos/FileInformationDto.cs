/*
 * Base file-information contract whose client and server subtypes are registered for both
 * protobuf-net and DataContractSerializer.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
    using Lanvolia.WcfDto.Enums;

    [DataContract]
    [ProtoInclude(1, typeof(ClientFileInformationDto))]
    [KnownType(typeof(ClientFileInformationDto))]
    [ProtoInclude(2, typeof(ServerFileInformationDto))]
    [KnownType(typeof(ServerFileInformationDto))]
    public class FileInformationDto
    {
        /// <summary>
        /// Order 101 keeps this field number apart from subtype tags 1 and 2, because protobuf-net
        /// uses the Order as the field number on this type.
        /// </summary>
        [DataMember(Order = 101)]
        public string FileName { get; set; }
    }
}
