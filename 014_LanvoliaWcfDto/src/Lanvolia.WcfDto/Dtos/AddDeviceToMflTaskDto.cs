/*
 * Carries a task that adds one device to a node, giving the device id, the current and the
 * requested node by id and name path, and the device data for the task.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class AddDeviceToMflTaskDto : TaskDto
	{
		[DataMember(Order = 1)]
		public int DeviceId { get; set; }

		[DataMember(Order = 2)]
		public int NodeId { get; set; }

		[DataMember(Order = 3)]
		public string NodeNamePath { get; set; }

		[DataMember(Order = 4)]
		public int RequestedNodeId { get; set; }

		[DataMember(Order = 5)]
		public string RequestedNodeNamePath { get; set; }

		[DataMember(Order = 6)]
		public Dtos.TaskDeviceDto TaskDevice { get; set; }
	}
}
