/*
 * Result of a login. It returns the logged-in user, their settings and attributes, global
 * permission functions, languages, and flags and timings about tasks, logout, password expiry and
 * account deactivation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos.Response
{
	[DataContract]
	public class LoginResponseDto
	{
		[DataMember(Order = 1)]
		public bool AreNewTasksAvailable { get; set; }

		[DataMember(Order = 2)]
		public UserSettingDto DefaultUserSettings { get; set; }

		[DataMember(Order = 3)]
		public IList<GlobalPermissionFunctionEnum> GlobalPermissionFunctions { get; set; }

		[DataMember(Order = 4)]
		public IList<LanguageDto> Languages { get; set; }

		/// <summary>
		/// Nullable, so null means no last logout time is sent.
		/// </summary>
		[DataMember(Order = 5)]
		public DateTime? LastLogoutAt { get; set; }

		[DataMember(Order = 6)]
		public UserDto LoggedInUser { get; set; }

		/// <summary>
		/// A plain string holding the name of the account that started a login-as session.
		/// </summary>
		[DataMember(Order = 7)]
		public string LoginAsFromUser { get; set; }

		/// <summary>
		/// Nullable time spans, where null means no expiry or deactivation time is sent. A value
		/// such as one day counts down from the moment of the response.
		/// </summary>
		[DataMember(Order = 8)]
		public TimeSpan? PasswordExpiresIn { get; set; }

		[DataMember(Order = 9)]
		public TimeSpan? AccountWillBeDeactivatedIn { get; set; }

		[DataMember(Order = 10)]
		public IList<UserAttributeDto> UserAttributes { get; set; }

		[DataMember(Order = 11)]
		public UserSettingDto UserSettingsForLoggedInUser { get; set; }
	}
}
