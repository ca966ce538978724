/*
 * Pairs a Guid download token with the name of the download.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class DownloadInformationDto
    {
        [DataMember(Order = 1)]
        public Guid DownloadToken { get; set; }

        [DataMember(Order = 2)]
        public string DownloadName { get; set; }
    }
}
