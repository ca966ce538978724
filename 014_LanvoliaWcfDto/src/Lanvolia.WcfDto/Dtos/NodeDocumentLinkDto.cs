/*
 * Links a node to a node document by their ids; NodeId is serialized first.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class NodeDocumentLinkDto : BaseItemDto
	{
		[DataMember(Order = 2)]
		public int NodeDocumentId { get; set; }

		[DataMember(Order = 1)]
		public int NodeId { get; set; }
	}
}
