/*
 * Update request for an MFL task, adding an optional node id.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class UpdateMflTaskRequestDto : UpdateTaskRequestDto
	{
		[DataMember(Order = 1)]
		public int? NodeId { get; set; }
	}
}
