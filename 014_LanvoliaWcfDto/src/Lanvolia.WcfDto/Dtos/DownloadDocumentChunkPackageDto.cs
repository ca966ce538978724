/*
 * Request for one chunk of the document data identified by a Guid, starting at the given Offset.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class DownloadDocumentChunkPackageDto
    {
        [DataMember(Order = 1)]
        public Guid DocumentDataId { get; set; }

        [DataMember(Order = 2)]
        public long Offset { get; set; }
    }
}
