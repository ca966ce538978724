/*
 * Bundles the items of a CAD device search with custom manufacturer mappings and an optional OEM
 * id, serialized in that member order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class CadSearchDeviceRequestDto
	{
		[DataMember(Order = 1)]
		public IList<CadSearchDeviceRequestItemDto> SearchItems { get; set; }

		[DataMember(Order = 2)]
		public IList<CadSearchDeviceCustomManufacturerMappingDto> CustomManufacturerMappings { get; set; }

		/// <summary>
		/// Nullable, so a request can carry no OEM id at all.
		/// </summary>
		[DataMember(Order = 3)]
		public int? OemId { get; set; }
	}
}
