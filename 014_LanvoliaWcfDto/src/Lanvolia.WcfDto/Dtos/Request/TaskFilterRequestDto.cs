/*
 * Abstract base for task filters. It holds lists of task types and read states shared by the
 * default and node filters, and registers both subtypes for protobuf-net and
 * DataContractSerializer.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos.Request
{
	/// <summary>
	/// Tags 1 and 2 are the subtype markers. The base members use 100 and 101 so no field number
	/// collides with them.
	/// </summary>
	[ProtoInclude(1, typeof(DefaultTaskFilterRequestDto))]
	[ProtoInclude(2, typeof(NodeTaskFilterRequestDto))]
	[KnownType(typeof(DefaultTaskFilterRequestDto))]
	[KnownType(typeof(NodeTaskFilterRequestDto))]
	[DataContract]
	public abstract class TaskFilterRequestDto : RequestDto
	{
		#region Constructors and Destructors

		/// <summary>
		/// Protected, since only subclasses construct this type. Empty lists mean new filters start
		/// with nothing selected, but deserialization by DataContractSerializer skips this code.
		/// </summary>
		protected TaskFilterRequestDto()
		{
			TaskTypes = new List<TaskTypeEnum>();
			TaskReadStates = new List<TaskReadStateEnum>();
		}

		#endregion

		#region Public Properties

		[DataMember(Order = 100)]
		public IList<TaskTypeEnum> TaskTypes { get; set; }

		[DataMember(Order = 101)]
		public IList<TaskReadStateEnum> TaskReadStates { get; set; }

	#endregion
	}
}
