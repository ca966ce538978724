using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Faults;
using System.ServiceModel;

namespace Lanvolia.WcfDto.ServiceContract
{
	[StandardFaults]
	[ServiceContract]
	public interface IWcfLoginService : IContract
	{
		/// <summary>
		/// Changes the password for a user with a known username if the current password is correct and the new password matches security requirements
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(PasswordCannotBeChangedForGuestUserFault))]
		[FaultContract(typeof(PasswordDoesNotMatchSecurityPolicyFault))]
		[FaultContract(typeof(PasswordIsInvalidFault))]
		[FaultContract(typeof(PasswordIsNotYetExpiredFault))]
		[FaultContract(typeof(UserIsUnknownFault))]
		void ChangePasswordForUser(string userName, string currentPassword, string newPassword);

		/// <summary>
		/// Changes the password for the currently logged in user if the current password is correct and the new password matches security requirements
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(PasswordDoesNotMatchSecurityPolicyFault))]
		[FaultContract(typeof(PasswordIsInvalidFault))]
		[FaultContract(typeof(PasswordIsTooNewToBeChangedFault))]
		void ChangePasswordForLoggedInUser(string currentPassword, string newPassword);

		/// <summary>
		/// Logs the given user in with the given credentials if they match 
		/// Retrieves the currently logged in user if no credentials are passed and the user is logged in
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(PasswordIsInvalidFault))]
		[FaultContract(typeof(PasswordIsExpiredFault))]
		[FaultContract(typeof(UserAccountWasAutomaticallyDisabledFault))]
		LoginResponseDto Login(LoginRequestDto loginRequest);

		/// <summary>
		/// Declares UserIsUnknownFault, which Login does not, because the target user is named in
		/// the request.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(PasswordIsInvalidFault))]
		[FaultContract(typeof(PasswordIsExpiredFault))]
		[FaultContract(typeof(UserAccountWasAutomaticallyDisabledFault))]
		[FaultContract(typeof(UserIsUnknownFault))]
		LoginResponseDto LoginAs(LoginAsRequestDto loginAsRequest);

		/// <summary>
		/// Takes no arguments and acts on the caller's current login.
		/// </summary>
		[OperationContract]
		void Logout();

		/// <summary>
		/// UserNameIsNotUniqueFault is the only typed fault here. A duplicate user name is reported
		/// through it.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(UserNameIsNotUniqueFault))]
		void RegisterUserWithContactData(ContactDataDto contactData);

		/// <summary>
		/// Reports the outcome as a bool and declares no UserIsUnknownFault, unlike
		/// ChangePasswordForUser.
		/// </summary>
		[OperationContract]
		bool RequestNewPassword(string username);
	}
}
