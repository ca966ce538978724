/*
 * Task creation request asking for a new manufacturer, given by name together with its company
 * data.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class CreateRequestManufacturerTaskRequestDto : CreateTaskRequestDto
	{
		[DataMember(Order = 1)]
		public string ManufacturerName { get; set; }

		[DataMember(Order = 2)]
		public CompanyDataDto CompanyData { get; set; }
	}
}
