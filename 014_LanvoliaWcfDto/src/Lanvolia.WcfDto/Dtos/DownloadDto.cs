/*
 * A download item: a Guid token, a name and the whole content as one byte array, all sent in a
 * single message.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class DownloadDto : BaseItemDto
    {
        [DataMember(Order = 1)] public Guid DownloadToken { get; set; }

        [DataMember(Order = 2)] public String DownloadName { get; set; }

        [DataMember(Order = 3)] public Byte[] DownloadData { get; set; }
    }
}
