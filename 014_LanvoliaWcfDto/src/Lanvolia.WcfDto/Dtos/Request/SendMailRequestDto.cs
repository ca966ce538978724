/*
 * Mail request with recipients as UserDto entries, plus subject, body and a format that says how
 * the body is to be read.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class SendMailRequestDto : RequestDto
	{
		[DataMember(Order = 1)]
		public IList<UserDto> To { get; set; }

		[DataMember(Order = 2)]
		public string Subject { get; set; }

		[DataMember(Order = 3)]
		public string Body { get; set; }

		/// <summary>
		/// An enum value, so only members defined in MailFormatEnum are meaningful here.
		/// </summary>
		[DataMember(Order = 4)]
		public MailFormatEnum MailFormat { get; set; }
	}
}
