/*
 * Saves a composed device, with switches that skip creating a QS task or force the save when
 * article number and manufacturer are not unique.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class SaveComposedDeviceRequestDto : RequestDto
	{
		[DataMember(Order = 1)]
		public ComposedDeviceDto ComposedDevice { get; set; }

		[DataMember(Order = 2)]
		public bool DoNotCreateQsTask { get; set; }

		[DataMember(Order = 3)]
		public bool ForceSavingEvenIfArticleNumberAndManufacturerIsNotUnique { get; set; }
	}
}
