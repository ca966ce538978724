/*
 * Pairs a manufacturer id with a name for a CAD device search. The member names, spelling
 * included, become the serialized element names, so renaming them changes the contract.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class CadSearchDeviceCustomManufacturerMappingDto
	{
		[DataMember(Order = 1)]
		public int ManufcaturerId { get; set; }

		[DataMember(Order = 2)]
		public string ManufcaturerName { get; set; }
	}
}
