/*
 * Shared base for task creation requests that refer to devices and nodes. It registers its MFL and
 * project subtypes for both protobuf-net and DataContractSerializer.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos.Request
{
	/// <summary>
	/// ProtoInclude tags 1 and 2 identify the subtypes on the protobuf wire. The members below
	/// start at 101 so their field numbers never collide with those tags.
	/// </summary>
	[ProtoInclude(1, typeof(CreateMflTaskRequestDto))]
	[KnownType(typeof(CreateMflTaskRequestDto))]
	[ProtoInclude(2, typeof(CreateProjectTaskRequestDto))]
	[KnownType(typeof(CreateProjectTaskRequestDto))]
	[DataContract]
	public class CreateNodeTaskRequestDto : CreateTaskRequestDto
	{
		#region Public Properties

		[DataMember(Order = 101)]
		public List<int> DeviceIds { get; set; }

		[DataMember(Order = 102)]
		public List<int> NodeIds { get; set; }

		#endregion
	}
}
