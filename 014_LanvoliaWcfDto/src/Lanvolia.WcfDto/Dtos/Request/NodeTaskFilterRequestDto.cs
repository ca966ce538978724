/*
 * Task filter bound to a single node. It adds status values and a node id to the type and
 * read-state lists of TaskFilterRequestDto.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class NodeTaskFilterRequestDto : TaskFilterRequestDto
	{
		#region Constructors and Destructors

		/// <summary>
		/// The base constructor runs first and already sets TaskTypes and TaskReadStates. These
		/// lines replace them with new empty lists and add TaskStatus.
		/// </summary>
		public NodeTaskFilterRequestDto()
		{
			TaskTypes = new List<TaskTypeEnum>();
			TaskStatus = new List<TaskStatusEnum>();
			TaskReadStates = new List<TaskReadStateEnum>();
		}

		#endregion

		#region Public Properties

		[DataMember(Order = 3)]
		public IList<TaskStatusEnum> TaskStatus { get; set; }

		[DataMember(Order = 4)]
		public int NodeId { get; set; }

		#endregion
	}
}
