/*
 * Request for one chunk of the file identified by a Guid token, starting at the given Offset.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class DownloadFileChunkPackageDto
    {
        [DataMember(Order = 1)]
        public Guid Token { get; set; }

        [DataMember(Order = 2)]
        public long Offset { get; set; }
    }
}
