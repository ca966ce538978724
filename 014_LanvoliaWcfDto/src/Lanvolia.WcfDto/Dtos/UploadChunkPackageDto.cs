/*
 * One chunk of an upload identified by a Guid, with a 64-bit byte offset and the chunk's bytes.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class UploadChunkPackageDto
    {
        [DataMember(Order = 1)] public Guid UploadIdentifier { get; set; }

        [DataMember(Order = 2)] public long Offset { get; set; }

        [DataMember(Order = 3)] public byte[] Buffer { get; set; }
    }
}
