/*
 * Returns user attributes and a list of UserDto entries under the member Nodes, which is
 * serialized first by Order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Response
{
	[DataContract]
	public class UserResponseDto
	{
		[DataMember(Order = 2)]
		public IList<UserAttributeDto> Attributes { get; set; }

		[DataMember(Order = 1)]
		public IList<UserDto> Nodes { get; set; }
	}
}
