/*
 * A device link history entry. DeviceId and Device come first on the wire, at orders 1 and 2,
 * although they are declared last.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class NodeDeviceLinkHistoryEntryDto
	{
		[DataMember(Order = 3)]
		public DateTime ChangeLogDateCreated { get; set; }

		[DataMember(Order = 4)]
		public DateTime ChangeLogDateUpdated { get; set; }

		[DataMember(Order = 5)]
		public string ChangeLogUserNameUpdated { get; set; }

		[DataMember(Order = 2)]
		public DeviceDto Device { get; set; }

		[DataMember(Order = 1)]
		public int DeviceId { get; set; }
	}
}
