/*
 * Carries two flags telling whether a company is in use as any manufacturer or by any user.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class CompanyUsageDto
    {
        [DataMember(Order = 1)]
        public bool HasAnyManufacturer { get; set; }
        [DataMember(Order = 2)]
        public bool HasAnyUser { get; set; }
    }
}
