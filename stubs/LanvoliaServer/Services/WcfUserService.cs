// Stand-in of the Lanvolia server: IWcfUserService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfUserService : IWcfUserService
    {
        public void DeactivateUserWithUserId(int userId) => AccountOf(userId).User.IsDeactivated = true;

        public IList<LoginStateUserDto> GetAllCurrentlyLoggedInAndNotLoggedInUsers() => GetCurrentlyLoggedInUsers().Cast<LoginStateUserDto>().Concat(GetCurrentlyNotLoggedInUsers()).ToList();

        public IList<UserDto> GetCoworkersByBusinessEmailAddressDomain() => Store.Accounts.Where(a => Domain(a) == Domain(Session.Current)).Select(a => a.User).ToList();

        public IList<OnlineUserDto> GetCurrentlyLoggedInUsers() => Session.Online.Select(a => State(a, new OnlineUserDto())).ToList();

        public IList<OfflineUserDto> GetCurrentlyNotLoggedInCoworkers() => GetCurrentlyNotLoggedInUsers().Where(u => Domain(AccountOf(u.User.Id.Value)) == Domain(Session.Current)).ToList();

        public IList<OfflineUserDto> GetCurrentlyNotLoggedInUsers() => Store.Accounts.Except(Session.Online).Select(a => State(a, new OfflineUserDto())).ToList();

        public FullUserInformationDto GetFullInformationForUser(int userId)
        {
            Account account = AccountOf(userId);
            return new FullUserInformationDto { ContactData = account.ContactData, UserAttributes = account.Attributes };
        }

        public UserDto GetUserByUserName(string userName) => WcfLoginService.FindAccount(userName)?.User;

        public IList<UserDto> GetUsersBySearchKeyword(string searchKeyword)
        {
            return Store.Accounts.Where(a => new[] { a.User.UserName, a.User.FirstName, a.User.LastName, a.User.CompanyName, a.ContactData?.BusinessEmailAddress }
                .Any(s => s != null && s.IndexOf(searchKeyword ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0)).Select(a => a.User).ToList();
        }

        public void ReactivateUserWithUserId(int userId) => AccountOf(userId).User.IsDeactivated = false;

        public void SaveLegacyUserDataForCurrentUser(byte[] userData) => Session.Current.LegacyUserData = userData;

        public void ChangeOemIdForCurrentUser(int oemId)
        {
            Account account = Session.Current;
            account.OemId = oemId;
            account.Settings = account.Settings ?? new UserSettingDto { IsNewVersion = true };
            account.Settings.Oem = Store.Get<NodeDto>(oemId);
        }

        public void UpdateUserNameForUserId(int userId, string newUserName)
        {
            if (Store.Accounts.Any(a => a.User.Id != userId && string.Equals(a.User.UserName, newUserName, StringComparison.OrdinalIgnoreCase)))
            {
                throw Session.Fault<UserNameIsNotUniqueFault>();
            }

            AccountOf(userId).User.UserName = newUserName;
        }

        public IList<OnlineUserDto> GetCurrentlyLoggedInCoworkers() => GetCurrentlyLoggedInUsers().Where(u => Domain(AccountOf(u.User.Id.Value)) == Domain(Session.Current)).ToList();

        public bool ResendAccountConfirmationMail() => Session.Current.ContactData?.BusinessEmailAddress != null;

        public bool ResendAccountConfirmationMailForUser(string userName) => WcfLoginService.FindAccount(userName)?.ContactData?.BusinessEmailAddress != null;

        public FullUserInformationDto GetFullInformationForSession(Guid sessionGuid)
        {
            Account account = Session.Find(sessionGuid) ?? throw Session.Fault<SessionTimedOutFault>();
            return GetFullInformationForUser(account.User.Id.Value);
        }

        public IList<UserDto> GetUsersByIds(IList<int> ids) => Store.Where<UserDto>(("id", ids));

        public IList<UserDto> GetAllUsers() => Store.All<UserDto>().ToList();

        public IList<UserDto> GetAllActivatedUsers() => Store.All<UserDto>().Where(u => !u.IsDeactivated).ToList();

        public string GetCsvOfAllUsersWhoWantANewsletter()
        {
            return string.Join(Environment.NewLine, Store.Accounts.Where(a => a.WantsNewsletter).Select(a => string.Join(";", a.User.UserName, a.User.FirstName, a.User.LastName, a.ContactData?.BusinessEmailAddress)));
        }

        public void SubscribeToNewsletterForLoggedOnUser() => Newsletter(true);

        public void UnsubscribeFromNewsletterForLoggedOnUser() => Newsletter(false);

        public void SaveUserSettingsForCurrentUser(UserSettingDto userSetting) => Session.Current.Settings = userSetting;

        public void SaveFavoriteNodesForCurrentUser(List<int> nodeIds) => Session.Current.FavoriteNodeIds = nodeIds ?? new List<int>();

        public IList<NodeDto> GetFavoriteNodesForCurrentUser() => Store.Where<NodeDto>(("Id", Session.Current.FavoriteNodeIds));

        internal static Account AccountOf(int userId) => Store.Accounts.FirstOrDefault(a => a.User.Id == userId) ?? throw Session.Fault<UserIsUnknownFault>();

        /// <summary>The signed-in user's newsletter choice, kept and shown in the user attribute AllowNewsletter (True/False) that comes with each sign-in.</summary>
        private static void Newsletter(bool wanted)
        {
            Session.Current.WantsNewsletter = wanted;
            new WcfUserAttributeService().SaveUserAttributeForLoggedInUser(new UserAttributeDto { Key = "AllowNewsletter", Value = wanted.ToString() });
        }

        private static string Domain(Account account)
        {
            string mail = account.ContactData?.BusinessEmailAddress ?? account.User.UserName ?? string.Empty;
            return mail.Substring(mail.IndexOf('@') + 1).ToLowerInvariant();
        }

        private static T State<T>(Account account, T state) where T : LoginStateUserDto
        {
            CompanyDto company = Store.Get<CompanyDto>(account.User.CompanyId);
            state.User = account.User;
            state.WebPage = account.ContactData?.WebPage;
            state.IsManufacturer = company?.IsManufacturer ?? false;
            state.IsOem = company?.IsOem ?? false;
            state.IsSupplier = company?.IsSupplier ?? false;
            return state;
        }
    }
}
