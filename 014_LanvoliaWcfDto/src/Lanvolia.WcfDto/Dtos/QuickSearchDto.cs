/*
 * A search driven by a single free text.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class QuickSearchDto : SearchDto
	{
		[DataMember(Order = 1)]
		public string SearchText { get; set; }
	}
}
