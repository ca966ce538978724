/*
 * Fault detail naming the device id still in use, with a DeviceUsageDto describing that usage.
 */
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfDto.Faults
{
    [DataContract]
    public class DeviceIsStillInUseFault
    {
        [DataMember(Order = 1)]
        public int DeviceId { get; set; }
        [DataMember(Order = 2)]
        public DeviceUsageDto DeviceUsage { get; set; }
    }
}
