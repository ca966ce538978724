/*
 * Large job data content of the duplicate devices report, holding a list of ComposedDeviceDto
 * items.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class DuplicateDevicesReportLargeJobDataContentDto : LargeJobDataContentDto
    {
        [DataMember(Order = 1)]
        public IList<ComposedDeviceDto> ComposedDevices { get; set; }
    }
}
