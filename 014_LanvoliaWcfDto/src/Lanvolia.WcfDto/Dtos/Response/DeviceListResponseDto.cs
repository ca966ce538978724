namespace Lanvolia.WcfDto.Dtos.Response
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The device list response DTO.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DeviceListResponseDto
    {
        /// <summary>
        /// Gets or sets the devices.
        /// </summary>
        [DataMember(Order = 1)]
        public IList<ComposedDeviceDto> Devices { get; set; }

        /// <summary>
        /// Gets or sets the universal approvals.
        /// </summary>
        [DataMember(Order = 2)]
        public IList<UniversalApprovalDto> UniversalApprovals { get; set; }
    }
}
