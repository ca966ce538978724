/*
 * Outcome of an import analysis: one analysis record per entry, and the names of columns that
 * matched no known field.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class DeviceImportResultDto
	{
		[DataMember(Order = 1)]
		public IList<Dtos.DeviceImportEntryAnalyzationInformationDto> DeviceImportEntryAnalyzationInformation { get; set; }

		[DataMember(Order = 2)]
		public IList<string> UnknownColumns { get; set; }
	}
}
