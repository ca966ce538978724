/*
 * A search whose device ids are given as one text.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class DeviceIdsSearchDto : SearchDto
	{
		[DataMember(Order = 1)]
		public string DeviceIdsSearchText { get; set; }
	}
}
