/*
 * Result of the used-devices report job; the report data travels as a LargeJobDataDto.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class UsedDevicesReportJobResultDto : JobResultDto
    {
        [DataMember(Order = 1)]
        public LargeJobDataDto LargeJobData { get; set; }
    }
}
