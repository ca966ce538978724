/*
 * Turns the client's login, impersonation, logout, password and registration requests into calls
 * on the injected WCF login service. Login and LoginAs pack their loose arguments into request
 * DTOs; the other methods forward their arguments directly.
 */
using System;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class LoginServiceAccess : ILoginServiceAccess
    {
        private readonly IWcfLoginService _loginService;

        public LoginServiceAccess(IWcfLoginService loginService)
        {
            _loginService = loginService;
        }

        /// <summary>
        /// Credentials, the optional auto-login token and the client debug information travel
        /// together in one LoginRequestDto. The nullable token is copied as given, so a null token
        /// reaches the service as null.
        /// </summary>
        public LoginResponseDto Login(string userName, string password, Guid? autoLoginTokenValue, ClientDebugInformationDto clientDebugInformationDto)
        {
            return _loginService.Login(new LoginRequestDto
            {
                UserName = userName,
                Password = password,
                AutoLoginTokenValue = autoLoginTokenValue,
                ClientDebugInformation = clientDebugInformationDto
            });
        }

        /// <summary>
        /// Works like Login but adds the name of the user to log in as. The caller's own name and
        /// password are sent alongside it in a LoginAsRequestDto.
        /// </summary>
        public LoginResponseDto LoginAs(string loginAsUserName, string userName, string password, Guid? autoLoginTokenValue, ClientDebugInformationDto clientDebugInformationDto)
        {
            return _loginService.LoginAs(new LoginAsRequestDto
            {
                LoginAsUserName = loginAsUserName,
                UserName = userName,
                Password = password,
                AutoLoginTokenValue = autoLoginTokenValue,
                ClientDebugInformation = clientDebugInformationDto
            });
        }

        public void Logout()
        {
            _loginService.Logout();
        }

        public bool RequestNewPassword(string username)
        {
            return _loginService.RequestNewPassword(username);
        }

        public void ChangePasswordForLoggedInUser(string currentPassword, string newPassword)
        {
            _loginService.ChangePasswordForLoggedInUser(currentPassword, newPassword);
        }

        public void ChangePasswordForUser(string userName, string currentPassword, string newPassword)
        {
            _loginService.ChangePasswordForUser(userName, currentPassword, newPassword);
        }

        /// <summary>
        /// Registration goes to the service's contact-data operation, passing the whole contact
        /// DTO.
        /// </summary>
        public void RegisterNewUser(ContactDataDto dto)
        {
            _loginService.RegisterUserWithContactData(dto);
        }
    }
}
