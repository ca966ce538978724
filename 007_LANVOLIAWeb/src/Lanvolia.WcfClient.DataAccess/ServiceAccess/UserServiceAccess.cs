/*
 * Exposes user operations of the injected IWcfUserService, one service call per method, with the
 * arguments unchanged and the results returned without copies. Several methods here have names
 * that differ from the service operations they call, so a maintainer searching the contract should
 * follow the call rather than the method name. The methods that act on the current or logged-on
 * user take no user id, and the service resolves that user itself.
 */
using System;
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class UserServiceAccess : IUserServiceAccess
    {
        private readonly IWcfUserService _userService;

        public UserServiceAccess(IWcfUserService userService)
        {
            _userService = userService;
        }

        /// <summary>
        /// Deactivation and reactivation both take only the user id and return nothing, so any
        /// failure shows up only as an exception from the service.
        /// </summary>
        public void DeactivateUserWithUserId(int userId)
        {
            _userService.DeactivateUserWithUserId(userId);
        }

        public IEnumerable<OnlineUserDto> GetCurrentlyLoggedInUsers()
        {
            return _userService.GetCurrentlyLoggedInUsers();
        }

        public IEnumerable<OfflineUserDto> GetCurrentlyNotLoggedInCoworkers()
        {
            return _userService.GetCurrentlyNotLoggedInCoworkers();
        }

        public IEnumerable<OfflineUserDto> GetCurrentlyNotLoggedInUsers()
        {
            return _userService.GetCurrentlyNotLoggedInUsers();
        }

        public FullUserInformationDto GetFullInformationForUser(int userId)
        {
            return _userService.GetFullInformationForUser(userId);
        }

        /// <summary>
        /// Calls GetCoworkersByBusinessEmailAddressDomain; what "own domain" means is decided by
        /// the service.
        /// </summary>
        public IEnumerable<UserDto> GetOwnDomainUsers()
        {
            return _userService.GetCoworkersByBusinessEmailAddressDomain();
        }

        /// <summary>
        /// Despite the parameter name, the value goes to GetUserByUserName as a user name and
        /// returns a single UserDto.
        /// </summary>
        public UserDto GetUserByUserName(string searchTerm)
        {
            return _userService.GetUserByUserName(searchTerm);
        }

        public void ReactivateUserWithUserId(int userId)
        {
            _userService.ReactivateUserWithUserId(userId);
        }

        /// <summary>
        /// Calls GetUsersBySearchKeyword, a different operation from the single-user lookup above.
        /// </summary>
        public IEnumerable<UserDto> SearchUsers(string searchTerm)
        {
            return _userService.GetUsersBySearchKeyword(searchTerm);
        }

        public void UpdateUserNameForUserId(int userId, string userName)
        {
            _userService.UpdateUserNameForUserId(userId, userName);
        }

        public IEnumerable<OnlineUserDto> GetCurrentlyLoggedInCoworkers()
        {
            return _userService.GetCurrentlyLoggedInCoworkers();
        }

        public FullUserInformationDto GetFullInformationForSession(Guid sessionGuid)
        {
            return _userService.GetFullInformationForSession(sessionGuid);
        }

        /// <summary>
        /// Calls GetUsersByIds, and the same list instance is sent.
        /// </summary>
        public IEnumerable<UserDto> GetUsersById(List<int> userIds)
        {
            return _userService.GetUsersByIds(userIds);
        }

        public IEnumerable<UserDto> GetAllActivatedUsers()
        {
            return _userService.GetAllActivatedUsers();
        }

        /// <summary>
        /// This overload takes no argument and calls ResendAccountConfirmationMail, so the service
        /// picks the user. The overload below calls ResendAccountConfirmationMailForUser with the
        /// given user name. Both return the service's bool unchanged.
        /// </summary>
        public bool ResendAccountConfirmationMail()
        {
            return _userService.ResendAccountConfirmationMail();
        }

        public bool ResendAccountConfirmationMail(string username)
        {
            return _userService.ResendAccountConfirmationMailForUser(username);
        }

        public string GetCsvOfAllUsersWhoWantANewsletter()
        {
            // Returns the CSV text exactly as the service produces it; nothing here parses or
            // checks it.
            return _userService.GetCsvOfAllUsersWhoWantANewsletter();
        }

        public void SubscribeToNewsletterForLoggedOnUser()
        {
            _userService.SubscribeToNewsletterForLoggedOnUser();
        }

        public void UnsubscribeFromNewsletterForLoggedOnUser()
        {
            _userService.UnsubscribeFromNewsletterForLoggedOnUser();
        }

        /// <summary>
        /// This method and the settings and favorites methods below act on the current user without
        /// passing an id, so which user is affected depends on the service session.
        /// </summary>
        public void ChangeOemIdForCurrentUser(int oemId)
        {
            _userService.ChangeOemIdForCurrentUser(oemId);
        }

        public void SaveUserSettingsForCurrentUser(UserSettingDto userSetting)
        {
            _userService.SaveUserSettingsForCurrentUser(userSetting);
        }

        public IEnumerable<NodeDto> GetFavoriteNodesForCurrentUser()
        {
            return _userService.GetFavoriteNodesForCurrentUser();
        }

        public void SaveFavoriteNodesForCurrentUser(List<int> nodeIds)
        {
            // The node ids are passed as received, so any handling of duplicates or an empty list
            // is left to the service.
            _userService.SaveFavoriteNodesForCurrentUser(nodeIds);
        }
    }
}
