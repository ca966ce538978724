/*
 * Task creation request that points at a single parts list by id.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class CreatePartsListNotificationTaskRequestDto : CreateTaskRequestDto
	{
		[DataMember(Order = 1)]
		public int PartsListId { get; set; }
	}
}
