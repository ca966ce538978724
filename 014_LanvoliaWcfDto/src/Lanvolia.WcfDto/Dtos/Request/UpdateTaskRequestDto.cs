/*
 * Base for all task update, reject and cancel requests. It carries the task id and a protocol
 * entry to add. All ten subtypes are listed with ProtoInclude for protobuf-net and KnownType for
 * DataContractSerializer, so a request declared as this base type can carry any of them.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos.Request
{
	/// <summary>
	/// ProtoInclude tags 1 to 10 identify each subtype on the wire and must stay fixed, or peers
	/// built with the old tags misread messages. The base members use 101 and 102 to stay clear of
	/// this range.
	/// </summary>
	[ProtoInclude(1, typeof(UpdateMflTaskRequestDto))]
	[ProtoInclude(2, typeof(UpdateNodePermissionTaskRequestDto))]
	[ProtoInclude(3, typeof(UpdateProjectTaskRequestDto))]
	[ProtoInclude(4, typeof(UpdateRequestDeviceTaskRequestDto))]
	[ProtoInclude(5, typeof(RejectRequestDeviceTaskRequestDto))]
	[KnownType(typeof(RejectRequestDeviceTaskRequestDto))]
	[ProtoInclude(6, typeof(CancelRequestDeviceTaskRequestDto))]
	[KnownType(typeof(CancelRequestDeviceTaskRequestDto))]
	[ProtoInclude(7, typeof(RejectMflTaskRequestDto))]
	[KnownType(typeof(RejectMflTaskRequestDto))]
	[ProtoInclude(8, typeof(CancelMflTaskRequestDto))]
	[KnownType(typeof(CancelMflTaskRequestDto))]
	[ProtoInclude(9, typeof(RejectProjectTaskRequestDto))]
	[KnownType(typeof(RejectProjectTaskRequestDto))]
	[ProtoInclude(10, typeof(CancelProjectTaskRequestDto))]
	[KnownType(typeof(CancelProjectTaskRequestDto))]
	[KnownType(typeof(UpdateProjectTaskRequestDto))]
	[KnownType(typeof(UpdateMflTaskRequestDto))]
	[KnownType(typeof(UpdateNodePermissionTaskRequestDto))]
	[KnownType(typeof(UpdateRequestDeviceTaskRequestDto))]
	[DataContract]
	public class UpdateTaskRequestDto : RequestDto
	{
		/// <summary>
		/// Declared before TaskId but written after it, because TaskId has the lower Order.
		/// </summary>
		[DataMember(Order = 102)]
		public string ProtocolEntryToAdd { get; set; }

		[DataMember(Order = 101)]
		public int TaskId { get; set; }
	}
}
