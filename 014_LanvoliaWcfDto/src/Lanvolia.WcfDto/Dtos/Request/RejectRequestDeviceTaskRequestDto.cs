/*
 * Reject request for a request-device task, adding only a temporary-device flag.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class RejectRequestDeviceTaskRequestDto : UpdateTaskRequestDto
	{
		[DataMember(Order = 1)]
		public bool EnforceDeleteTemporaryDevice { get; set; }
	}
}
