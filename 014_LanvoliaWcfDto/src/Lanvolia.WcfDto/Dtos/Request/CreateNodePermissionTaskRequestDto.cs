/*
 * Request to create a node permission task. Members are declared alphabetically but serialized by
 * Order: NodeId, Principal, ProjectDescription, Permission, EquipmentNumber.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class CreateNodePermissionTaskRequestDto : CreateTaskRequestDto
	{
		[DataMember(Order = 5)]
		public string EquipmentNumber { get; set; }

		[DataMember(Order = 1)]
		public int NodeId { get; set; }

		[DataMember(Order = 4)]
		public string Permission { get; set; }

		[DataMember(Order = 2)]
		public string Principal { get; set; }

		[DataMember(Order = 3)]
		public string ProjectDescription { get; set; }
	}
}
