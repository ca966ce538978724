/*
 * Declares the session and account calls: login, a LoginAs variant, logout, password request and
 * change, and registration from contact data.
 */
using System;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface ILoginServiceAccess : IServiceAccess
    {
        LoginResponseDto Login(string userName, string password, Guid? autoLoginTokenValue, ClientDebugInformationDto clientDebugInformationDto);
        /// <summary>
        /// Takes loginAsUserName first, then the same four parameters as Login; autoLoginTokenValue
        /// is nullable in both, so it may be omitted with null.
        /// </summary>
        LoginResponseDto LoginAs(string loginAsUserName, string userName, string password, Guid? autoLoginTokenValue, ClientDebugInformationDto clientDebugInformationDto);
        void Logout();
        bool RequestNewPassword(string username);
        void ChangePasswordForLoggedInUser(string currentPassword, string newPassword);
        void ChangePasswordForUser(string userName, string currentPassword, string newPassword);
        void RegisterNewUser(ContactDataDto dto);
    }
}
