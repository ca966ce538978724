// Stand-in of the Lanvolia server: IWcfLoginService. Login and LoginAs start a session (Set-Cookie); wrong credentials answer the contract's faults.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfLoginService : IWcfLoginService
    {
        public const int MinimumPasswordLength = 6;

        public void ChangePasswordForUser(string userName, string currentPassword, string newPassword)
        {
            Account account = Store.Accounts.FirstOrDefault(a => string.Equals(a.User.UserName, userName, StringComparison.OrdinalIgnoreCase))
                ?? throw Session.Fault<UserIsUnknownFault>();
            if (account.IsGuest)
            {
                throw Session.Fault<PasswordCannotBeChangedForGuestUserFault>();
            }

            if (!account.PasswordIsExpired)
            {
                throw Session.Fault<PasswordIsNotYetExpiredFault>();
            }

            ChangePassword(account, currentPassword, newPassword);
        }

        public void ChangePasswordForLoggedInUser(string currentPassword, string newPassword) => ChangePassword(Session.Current, currentPassword, newPassword);

        public LoginResponseDto Login(LoginRequestDto loginRequest) => StartSession(Authenticate(loginRequest), null);

        public LoginResponseDto LoginAs(LoginAsRequestDto loginAsRequest)
        {
            Account admin = Authenticate(loginAsRequest);
            if (!WcfPermissionService.GlobalOf(admin).Contains(GlobalPermissionFunctionEnum.LogOnAs) && !WcfPermissionService.GlobalOf(admin).Contains(GlobalPermissionFunctionEnum.AllUserRights))
            {
                var fault = new GlobalPermissionDoesNotExistFault { UserId = admin.User.Id.Value, GlobalPermissionFunction = GlobalPermissionFunctionEnum.LogOnAs };
                throw new FaultException<GlobalPermissionDoesNotExistFault>(fault, "GlobalPermissionDoesNotExistException");
            }

            Account account = FindAccount(loginAsRequest.LoginAsUserName) ?? throw Session.Fault<UserIsUnknownFault>();
            return StartSession(account, admin.User.UserName);
        }

        public void Logout() => Session.End();

        public void RegisterUserWithContactData(ContactDataDto contactData)
        {
            string userName = contactData.BusinessEmailAddress;
            if (FindAccount(userName) != null)
            {
                throw Session.Fault<UserNameIsNotUniqueFault>();
            }

            var user = Store.Save(new UserDto { UserName = userName, FirstName = contactData.FirstName, LastName = contactData.LastName, CompanyName = contactData.CompanyName });
            contactData.Id = user.Id;
            Store.Accounts.Add(new Account { User = user, Password = Guid.NewGuid().ToString("N").Substring(0, 10), ContactData = Store.Save(contactData) });
        }

        public bool RequestNewPassword(string username)
        {
            Account account = FindAccount(username);
            if (account == null || account.IsGuest)
            {
                return false;
            }

            account.Password = Guid.NewGuid().ToString("N").Substring(0, 10);
            Console.WriteLine("New password for {0}: {1}", account.User.UserName, account.Password);
            return true;
        }

        internal static Account FindAccount(string userName)
        {
            return Store.Accounts.FirstOrDefault(a => string.Equals(a.User.UserName, userName, StringComparison.OrdinalIgnoreCase));
        }

        private static Account Authenticate(LoginRequestDto request)
        {
            Account account = request.AutoLoginTokenValue != null && string.IsNullOrEmpty(request.Password)
                ? Store.Accounts.FirstOrDefault(a => a.AutoLoginToken == request.AutoLoginTokenValue && (string.IsNullOrEmpty(request.UserName) || string.Equals(a.User.UserName, request.UserName, StringComparison.OrdinalIgnoreCase)))
                : Store.Accounts.FirstOrDefault(a => string.Equals(a.User.UserName, request.UserName, StringComparison.OrdinalIgnoreCase) && a.Password == request.Password);
            if (account == null)
            {
                throw Session.Fault<PasswordIsInvalidFault>();
            }

            if (account.User.IsDeactivated)
            {
                throw Session.Fault<UserAccountWasAutomaticallyDisabledFault>();
            }

            if (account.PasswordIsExpired)
            {
                throw Session.Fault<PasswordIsExpiredFault>();
            }

            return account;
        }

        private static LoginResponseDto StartSession(Account account, string loginAsFromUser)
        {
            Session.Start(account);
            var defaults = new UserSettingDto { IsNewVersion = true, Oem = Store.All<NodeDto>().FirstOrDefault(n => n.NodeType == NodeTypeEnum.Oem) };
            return new LoginResponseDto
            {
                LoggedInUser = account.User,
                LoginAsFromUser = loginAsFromUser,
                LastLogoutAt = account.LastLogoutAt,
                GlobalPermissionFunctions = WcfPermissionService.GlobalOf(account),
                Languages = Store.All<LanguageDto>().ToList(),
                UserAttributes = account.Attributes,
                DefaultUserSettings = defaults,
                UserSettingsForLoggedInUser = account.Settings ?? defaults,
                AreNewTasksAvailable = WcfTaskService.OpenTasksOf(account).Any(t => t.IsUnread),
            };
        }

        private static void ChangePassword(Account account, string currentPassword, string newPassword)
        {
            if (account.Password != currentPassword)
            {
                throw Session.Fault<PasswordIsInvalidFault>();
            }

            if (string.IsNullOrEmpty(newPassword) || newPassword.Length < MinimumPasswordLength || newPassword == currentPassword)
            {
                throw Session.Fault<PasswordDoesNotMatchSecurityPolicyFault>();
            }

            account.Password = newPassword;
            account.PasswordIsExpired = false;
        }
    }
}
