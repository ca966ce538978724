/*
 * A job result whose only added member is a DownloadInformationDto.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class PartsListItemsPerNodeAnalyzerExportJobResultDto : JobResultDto
    {
        [DataMember(Order = 1)]
        public DownloadInformationDto DownloadInformation { get; set; }
    }
}
