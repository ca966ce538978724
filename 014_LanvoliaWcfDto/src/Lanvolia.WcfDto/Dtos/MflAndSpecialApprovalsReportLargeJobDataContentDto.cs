/*
 * Payload of the MflAndSpecialApprovals report, tag 6 under LargeJobDataContentDto. Unlike most
 * payloads here, it holds a single ApprovedDevicesAnalyzerInformationDto rather than a list.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class MflAndSpecialApprovalsReportLargeJobDataContentDto
        : LargeJobDataContentDto
    {
        #region Properties

        [DataMember(Order = 1)]
        public ApprovedDevicesAnalyzerInformationDto ApprovedDevicesAnalyzerInformation { get; set; }
        #endregion
    }
}
