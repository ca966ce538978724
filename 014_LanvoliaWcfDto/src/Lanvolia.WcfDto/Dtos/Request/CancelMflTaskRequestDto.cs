/*
 * Cancel request for an MFL task. It adds an optional node id and a temporary-device flag to the
 * task id and protocol entry from UpdateTaskRequestDto.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class CancelMflTaskRequestDto : UpdateTaskRequestDto
	{
		[DataMember(Order = 1)]
		public int? NodeId { get; set; }

		[DataMember(Order = 2)]
		public bool EnforceDeleteTemporaryDevice { get; set; }
	}
}
