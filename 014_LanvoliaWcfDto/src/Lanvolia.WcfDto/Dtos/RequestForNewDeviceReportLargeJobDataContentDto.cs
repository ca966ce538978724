/*
 * A content subtype of LargeJobDataContentDto that wraps one request device task summary.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class RequestForNewDeviceReportLargeJobDataContentDto : LargeJobDataContentDto
    {
        [DataMember(Order = 1)]
        public RequestDeviceTaskSummaryDto RequestDeviceTaskSummary { get; set; }
    }
}
