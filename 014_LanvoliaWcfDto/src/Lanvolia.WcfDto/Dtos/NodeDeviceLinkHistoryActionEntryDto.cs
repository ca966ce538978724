/*
 * One action in a node's device link history. It holds the change state as text, three timestamps,
 * the user who last updated it, and the device both by id and as a full composed device.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class NodeDeviceLinkHistoryActionEntryDto
	{
		[DataMember(Order = 1)]
		public string ChangeLogChangeState { get; set; }

		[DataMember(Order = 2)]
		public DateTime ChangeLogCreatedAt { get; set; }

		[DataMember(Order = 3)]
		public DateTime ChangeLogDateCreated { get; set; }

		[DataMember(Order = 4)]
		public DateTime ChangeLogDateUpdated { get; set; }

		[DataMember(Order = 5)]
		public string ChangeLogUserNameUpdated { get; set; }

		[DataMember(Order = 6)]
		public ComposedDeviceDto ComposedDevice { get; set; }

		[DataMember(Order = 7)]
		public int DeviceId { get; set; }
	}
}
