/*
 * Result of the PartsListStatus report export, tag 5 under JobResultDto. Unlike the other report
 * results, it returns DownloadInformationDto rather than a LargeJobDataDto token.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class PartsListStatusReportExportJobResultDto
        : JobResultDto
    {
        #region Properties

        [DataMember(Order = 1)]
        public DownloadInformationDto DownloadInformation { get; set; }

        #endregion
    }
}
