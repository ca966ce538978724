/*
 * One hit of a CAD device search, with manufacturer names, article number and type, and the
 * matched composed device. ArticleType sits at order 5 here but at 4 in the request item.
 */
using System.Runtime.Serialization;

using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class CadSearchDeviceResponseItemDto
	{
		[DataMember(Order = 1)]
		public string ManufacturerName { get; set; }

		[DataMember(Order = 2)]
		public string LongManufacturerName { get; set; }

		[DataMember(Order = 3)]
		public string ArticleNumber { get; set; }

		[DataMember(Order = 4)]
		public ComposedDeviceDto ComposedDevice { get; set; }

		[DataMember(Order = 5)]
		public string ArticleType { get; set; }
	}
}
