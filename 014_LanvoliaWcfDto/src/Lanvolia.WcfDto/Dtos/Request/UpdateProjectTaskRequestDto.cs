/*
 * Update request for a project task, adding an optional node id.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class UpdateProjectTaskRequestDto : UpdateTaskRequestDto
	{
		[DataMember(Order = 1)]
		public int? NodeId { get; set; }
	}
}
