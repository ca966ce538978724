/*
 * One returned chunk of file data: the token, the offset, the chunk bytes in Buffer, and a flag
 * telling the caller whether further chunks remain.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class DownloadedFileChunkPackageDto
    {
        [DataMember(Order = 1)]
        public Guid Token { get; set; }

        [DataMember(Order = 2)]
        public long Offset { get; set; }
        
        [DataMember(Order = 3)]
        public byte[] Buffer { get; set; }

        [DataMember(Order = 4)]
        public bool HasMoreChunksToDownload { get; set; }
    }
}
