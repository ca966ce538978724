/*
 * Returns groups and users as two separate lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Response
{
	[DataContract]
	public class MembersInGroupResponseDto
	{
		[DataMember(Order = 1)]
		public IList<GroupDto> Groups { get; set; }

		[DataMember(Order = 2)]
		public IList<UserDto> Users { get; set; }
	}
}
