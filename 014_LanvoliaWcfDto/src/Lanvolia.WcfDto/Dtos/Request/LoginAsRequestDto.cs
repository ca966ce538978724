/*
 * Login variant that adds the name of the user to log in as, on top of the normal credentials.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class LoginAsRequestDto : LoginRequestDto
	{
		[DataMember(Order = 1)]
		public string LoginAsUserName { get; set; }
	}
}
