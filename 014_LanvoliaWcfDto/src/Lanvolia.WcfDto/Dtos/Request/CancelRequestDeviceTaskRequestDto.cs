/*
 * Cancel request for a request-device task. It adds only a temporary-device flag to the inherited
 * task fields.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class CancelRequestDeviceTaskRequestDto : UpdateTaskRequestDto
	{
		[DataMember(Order = 1)]
		public bool EnforceDeleteTemporaryDevice { get; set; }
	}
}
