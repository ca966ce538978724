/*
 * Language codes for reading numbers and dates. DateTimeLanguageCode is declared first but
 * serialized second.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class DeviceImportSettingsDto
	{
		[DataMember(Order = 2)]
		public string DateTimeLanguageCode { get; set; }

		[DataMember(Order = 1)]
		public string NumberLanguageCode { get; set; }
	}
}
