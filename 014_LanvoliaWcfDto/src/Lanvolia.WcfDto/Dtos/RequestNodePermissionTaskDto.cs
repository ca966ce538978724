/*
 * A task that asks for a permission on a node. It gives the permission as text, the current and
 * requested node by id and name path, and the principal, project description and equipment number.
 * Its node ids and paths sit at different order numbers from those in the add-device tasks.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class RequestNodePermissionTaskDto : TaskDto
	{
		[DataMember(Order = 1)]
		public string Permission { get; set; }

		[DataMember(Order = 2)]
		public int RequestedNodeId { get; set; }

		[DataMember(Order = 3)]
		public int NodeId { get; set; }

		[DataMember(Order = 4)]
		public string Principal { get; set; }

		[DataMember(Order = 5)]
		public string ProjectDescription { get; set; }

		[DataMember(Order = 6)]
		public string EquipmentNumber { get; set; }

		[DataMember(Order = 7)]
		public string NodeNamePath { get; set; }

		[DataMember(Order = 8)]
		public string RequestedNodeNamePath { get; set; }
	}
}
