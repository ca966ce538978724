/*
 * Result of the LockedDevices report job, tag 15 under JobResultDto. It carries no rows, only a
 * LargeJobDataDto token.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class LockedDevicesReportJobResultDto
        : JobResultDto
    {
        #region Properties
        [DataMember(Order = 1)]
        public LargeJobDataDto LargeJobData { get; set; }
        #endregion
    }
}
