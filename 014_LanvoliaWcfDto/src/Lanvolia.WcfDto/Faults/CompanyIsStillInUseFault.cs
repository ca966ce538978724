/*
 * Fault detail naming the company id still in use, with a CompanyUsageDto describing that usage.
 */
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfDto.Faults
{
    [DataContract]
    public class CompanyIsStillInUseFault
    {
        [DataMember(Order = 1)]
        public int CompanyId { get; set; }
        [DataMember(Order = 2)]
        public CompanyUsageDto CompanyUsage { get; set; }
    }
}
