/*
 * Login request carrying an auto-login token, credentials and client debug information. It is the
 * base type for LoginAsRequestDto.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos.Request
{
	/// <summary>
	/// Tag 1 marks the LoginAs subtype on the protobuf wire. Own members use 101 to 104 to stay
	/// clear of it.
	/// </summary>
	[ProtoInclude(1, typeof(LoginAsRequestDto))]
	[KnownType(typeof(LoginAsRequestDto))]
	[DataContract]
	public class LoginRequestDto : RequestDto
	{
		#region Public Properties

		/// <summary>
		/// Nullable, so a login that uses only a user name and password sends no token.
		/// </summary>
		[DataMember(Order = 101)]
		public Guid? AutoLoginTokenValue { get; set; }

		[DataMember(Order = 102)]
		public ClientDebugInformationDto ClientDebugInformation { get; set; }

		[DataMember(Order = 103)]
		public string Password { get; set; }

		[DataMember(Order = 104)]
		public string UserName { get; set; }

		#endregion
	}
}
