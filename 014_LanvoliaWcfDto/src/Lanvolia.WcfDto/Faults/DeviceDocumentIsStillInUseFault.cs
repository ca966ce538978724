/*
 * Fault detail naming the device document id still in use, with a DeviceDocumentUsageDto
 * describing where it is used.
 */
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfDto.Faults
{
    [DataContract]
    public class DeviceDocumentIsStillInUseFault
    {
        [DataMember(Order = 1)]
        public int DeviceDocumentId { get; set; }
        [DataMember(Order = 2)]
        public DeviceDocumentUsageDto DeviceDocumentUsage { get; set; }
    }
}
