/*
 * Commit data for an upload Guid, carrying an MD5 hash as a string.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class UploadCommitDto
    {
        [DataMember(Order = 1)] public Guid UploadIdentifier { get; set; }

        [DataMember(Order = 2)] public String Md5Hash { get; set; }
    }
}
