/*
 * Task for requesting a manufacturer, carrying the requested name and the company data sent with
 * the request.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    using Lanvolia.WcfDto.Enums;

    [DataContract]

    public class RequestManufacturerTaskDto : TaskDto
    {
        [DataMember(Order = 1)]
        public string ManufacturerName { get; set; }

        [DataMember(Order = 2)]
        public CompanyDataDto CompanyData { get; set; }
    }
}
