/*
 * Updates a node permission task with a node id and the permission functions that apply.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class UpdateNodePermissionTaskRequestDto : UpdateTaskRequestDto
	{
		[DataMember(Order = 1)]
		public int NodeId { get; set; }

		/// <summary>
		/// A list of enum values; only members defined in NodePermissionFunctionEnum are
		/// meaningful.
		/// </summary>
		[DataMember(Order = 2)]
		public IList<NodePermissionFunctionEnum> NodePermissionFunctions { get; set; }
	}
}
