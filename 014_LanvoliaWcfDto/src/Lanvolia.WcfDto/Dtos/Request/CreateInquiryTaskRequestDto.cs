/*
 * Task creation request naming the task being inquired about and the ids of the users who receive
 * the inquiry.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class CreateInquiryTaskRequestDto : CreateTaskRequestDto
	{
		[DataMember(Order = 1)]
		public int InquiredTaskId { get; set; }

		[DataMember(Order = 2)]
		public IList<int> RecipientIds { get; set; }
	}
}
