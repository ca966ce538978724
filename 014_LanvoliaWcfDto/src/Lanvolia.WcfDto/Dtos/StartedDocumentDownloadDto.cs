/*
 * The same shape as StartedFileDownloadDto, but keyed by a document data Guid instead of a token.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class StartedDocumentDownloadDto
    {
        [DataMember(Order = 1)] public Guid DocumentDataId { get; set; }

        [DataMember(Order = 2)] public long TotalFileSizeInBytes { get; set; }
    }
}
