/*
 * Task creation request that refers to a token by id and lists the ids of the users who receive
 * it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class CreateTokenTaskRequestDto : CreateTaskRequestDto
	{
		[DataMember(Order = 1)]
		public int TokenId { get; set; }

		[DataMember(Order = 2)]
		public IList<int> RecipientIds { get; set; }
	}
}
