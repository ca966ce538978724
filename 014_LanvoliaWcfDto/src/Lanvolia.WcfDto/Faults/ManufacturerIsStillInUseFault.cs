/*
 * Fault detail naming the manufacturer id still in use, with a ManufacturerUsageDto describing
 * that usage.
 */
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfDto.Faults
{
    [DataContract]
    public class ManufacturerIsStillInUseFault
    {
        [DataMember(Order = 1)]
        public int ManufacturerId { get; set; }
        [DataMember(Order = 2)]
        public ManufacturerUsageDto ManufacturerUsage { get; set; }
    }
}
