/*
 * Upload session data: a Guid identifier and a desired chunk size in bytes, held as a 32-bit int.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class StartedUploadDto
    {
        [DataMember(Order = 1)] public Guid UploadIdentifier { get; set; }

        [DataMember(Order = 2)] public int DesiredChunkSizeInBytes { get; set; }
    }
}
