/*
 * Links a current device to its successor device. Serialized by Order, not by declaration:
 * CurrentDeviceId, SuccessorDeviceId, Note, AreMflTasksCreated, LockCurrentDevice.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class SuccessorRelationRequestDto
	{
		[DataMember(Order = 4)]
		public bool AreMflTasksCreated { get; set; }

		[DataMember(Order = 1)]
		public int CurrentDeviceId { get; set; }

		[DataMember(Order = 5)]
		public bool LockCurrentDevice { get; set; }

		[DataMember(Order = 3)]
		public string Note { get; set; }

		[DataMember(Order = 2)]
		public int SuccessorDeviceId { get; set; }
	}
}
