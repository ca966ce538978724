/*
 * Result of a registration: a success flag, the user and contact data, serialized in that Order
 * even though declared differently.
 */
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos.Response
{
	[DataContract]
	public class RegisterResponseDto
	{
		[DataMember(Order = 3)]
		public ContactDataDto ContactData { get; set; }

		[DataMember(Order = 1)]
		public bool IsSuccessful { get; set; }

		[DataMember(Order = 2)]
		public UserDto User { get; set; }
	}
}
