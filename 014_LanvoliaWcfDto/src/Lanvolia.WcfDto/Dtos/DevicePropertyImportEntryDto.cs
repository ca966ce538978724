/*
 * One extra property value in an import row, pointing at its definition by id.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class DevicePropertyImportEntryDto
	{
		[DataMember(Order = 1)]
		public int DevicePropertyDefinitionId { get; set; }

		[DataMember(Order = 2)]
		public string Value { get; set; }
	}
}
