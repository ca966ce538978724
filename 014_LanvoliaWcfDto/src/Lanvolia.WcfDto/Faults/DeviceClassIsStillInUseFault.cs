/*
 * Fault detail naming the device class id still in use, with a DeviceClassUsageDto describing that
 * usage.
 */
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfDto.Faults
{
    [DataContract]
    public class DeviceClassIsStillInUseFault
    {
        [DataMember(Order = 1)]
        public int DeviceClassId { get; set; }
        [DataMember(Order = 2)]
        public DeviceClassUsageDto DeviceClassUsage { get; set; }
    }
}
