/*
 * Client-side user operations. Most methods forward one call to the user service access and map
 * the returned DTOs to entities. Online and offline user DTOs both map to OnlineOrOfflineUser, so
 * callers get one type for either list. SaveUserData has its own rules. It stores the current
 * user's configuration only when that user is not a guest, is not logged in as someone else unless
 * logged in as system, and holds the UpdateConfigData permission. The async variants run the
 * synchronous calls on the thread pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Lanvolia.Common.Json;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Settings;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Services
{
    public class UserService : ServiceBase, IUserService
    {
        /// <summary>
        /// Used only for the grid layouts when saving settings. The custom settings go through the
        /// general serializer instead.
        /// </summary>
        private readonly IBinarySerializationHelper _binarySerializationHelper;

        private readonly IUserServiceAccess _userServiceAccess;
        private readonly ISerialize _serialize;

        public UserService(IUserServiceAccess userServiceAccess, ISerialize serialize, IBinarySerializationHelper binarySerializationHelper)
        {
            _userServiceAccess = userServiceAccess;
            _serialize = serialize;
            _binarySerializationHelper = binarySerializationHelper;
        }

        public void DeactivateUserWithUserId(int userId)
        {
            _userServiceAccess.DeactivateUserWithUserId(userId);
        }

        public IEnumerable<OnlineOrOfflineUser> GetCurrentlyLoggedInUsers()
        {
            var userDtos = _userServiceAccess.GetCurrentlyLoggedInUsers();
            return userDtos.Map<OnlineUserDto, OnlineOrOfflineUser>();
        }

        public IEnumerable<OnlineOrOfflineUser> GetCurrentlyNotLoggedInCoworkers()
        {
            var userDtos = _userServiceAccess.GetCurrentlyNotLoggedInCoworkers();
            return userDtos.Map<OfflineUserDto, OnlineOrOfflineUser>();
        }

        public IEnumerable<OnlineOrOfflineUser> GetCurrentlyLoggedInCoworkers()
        {
            var userDtos = _userServiceAccess.GetCurrentlyLoggedInCoworkers();
            return userDtos.Map<OnlineUserDto, OnlineOrOfflineUser>();
        }

        public FullUserInformation GetFullInformationForSession(Guid sessionGuid)
        {
            var fullUserInformationDto = _userServiceAccess.GetFullInformationForSession(sessionGuid);
            return Mapper.Map<FullUserInformationDto, FullUserInformation>(fullUserInformationDto);
        }

        public IEnumerable<User> GetUsersById(List<int> userIds)
        {
            var datastores = _userServiceAccess.GetUsersById(userIds);
            return datastores.Map<UserDto, User>();
        }

        public IEnumerable<OnlineOrOfflineUser> GetCurrentlyNotLoggedInUsers()
        {
            var userDtos = _userServiceAccess.GetCurrentlyNotLoggedInUsers();
            return userDtos.Map<OfflineUserDto, OnlineOrOfflineUser>();
        }

        public FullUserInformation GetFullInformationForUser(int userId)
        {
            var fullUserInformationDto = _userServiceAccess.GetFullInformationForUser(userId);
            return Mapper.Map<FullUserInformationDto, FullUserInformation>(fullUserInformationDto);
        }

        public IEnumerable<User> GetOwnDomainUsers()
        {
            var userDtos = _userServiceAccess.GetOwnDomainUsers();
            return userDtos.Map<UserDto, User>();
        }

        public List<User> GetUserByUserName(string searchTerm)
        {
            var userDto = _userServiceAccess.GetUserByUserName(searchTerm);

            // If the mapping yields null because no user was found, the method returns an empty
            // list. The result therefore always has zero or one entries.
            var user = Mapper.Map<UserDto, User>(userDto);

            if (user != null)
            {
                return new List<User> {user};
            }
            return new List<User>();
        }

        public void ReactivateUserWithUserId(int userId)
        {
            _userServiceAccess.ReactivateUserWithUserId(userId);
        }

        public void SaveUserData(User user, CurrentUser currentUser)
        {
            // guest should not be able to save user data
            if (CurrentUserIsGuest(currentUser))
            {
                return;
            }

            // The system account is the exception. When the logged-in user's name lowercases to
            // system, saving is allowed even while logged in as another user.
            if (currentUser.IsLoginAs && !currentUser.LoggedInUser.UserName.ToLower().Equals("system"))
            {
                // should not be able to save user settings of the followed user
                return;
            }

            // Without the UpdateConfigData permission the method returns without saving and
            // without signalling anything to the caller.
            if (currentUser.HasPermission(GlobalPermissionFunction.UpdateConfigData))
            {
                // Only the current user's configuration data is sent; the user argument does not
                // go into the DTO. Custom settings, grid layouts and the OEM node each use a
                // different conversion.
                var userSettingDto = new UserSettingDto
                {
                    Custom = _serialize.Object(currentUser.ConfigData.Custom),
                    GridLayouts = _binarySerializationHelper.Serialize(currentUser.ConfigData.GridLayouts),
                    Oem = Mapper.Map<Node, NodeDto>(currentUser.ConfigData.Oem),
                    IsNewVersion = true
                };
                _userServiceAccess.SaveUserSettingsForCurrentUser(userSettingDto);
            }
        }

        public List<User> SearchUsers(string searchTerm)
        {
            var userDtos = _userServiceAccess.SearchUsers(searchTerm);
            return userDtos.Map<UserDto, User>();
        }

        public IList<User> GetAllActivatedUsers()
        {
            var userDtos = _userServiceAccess.GetAllActivatedUsers();
            return userDtos.Map<UserDto, User>();
        }

        public void UpdateUserNameForUserId(int userId, string userName)
        {
            _userServiceAccess.UpdateUserNameForUserId(userId, userName);
        }

        public bool ResendAccountConfirmationMail()
        {
            return _userServiceAccess.ResendAccountConfirmationMail();
        }

        public bool ResendAccountConfirmationMail(string username)
        {
            return _userServiceAccess.ResendAccountConfirmationMail(username);
        }

        public async Task<FullUserInformation> GetFullInformationForUserAsync(int userId)
        {
            // The synchronous remote call is moved to a thread-pool thread, so an awaiting caller
            // is not blocked while it runs.
            return await Task.Run(() => GetFullInformationForUser(userId));
        }

        public async Task<FullUserInformation> GetFullInformationForSessionAsync(Guid sessionGuid)
        {
            return await Task.Run(() => GetFullInformationForSession(sessionGuid));
        }

        public string GetCsvOfAllUsersWhoWantANewsletter()
        {
            return _userServiceAccess.GetCsvOfAllUsersWhoWantANewsletter();
        }

        public void SubscribeToNewsletterForLoggedOnUser()
        {
            _userServiceAccess.SubscribeToNewsletterForLoggedOnUser();
        }

        public void UnsubscribeFromNewsletterForLoggedOnUser()
        {
            _userServiceAccess.UnsubscribeFromNewsletterForLoggedOnUser();
        }

        public void ChangeOemIdForCurrentUser(int oemId)
        {
            _userServiceAccess.ChangeOemIdForCurrentUser(oemId);
        }

        public IList<Node> GetFavoriteNodesForCurrentUser()
        {
            var nodes = _userServiceAccess.GetFavoriteNodesForCurrentUser();
            // MapToNodes returns a sequence, and ToList materializes it to satisfy the IList
            // return type.
            return nodes.MapToNodes().ToList();
        }

        public void SaveFavoriteNodesForCurrentUser(List<int> nodeIds)
        {
            _userServiceAccess.SaveFavoriteNodesForCurrentUser(nodeIds);
        }

        /// <summary>
        /// A null user counts as not a guest. The name comparison ignores case because the name is
        /// lowercased first: "Guest" becomes "guest" and matches, while "guests" does not.
        /// </summary>
        private static bool CurrentUserIsGuest(CurrentUser currentUser)
        {
            if (currentUser == null)
            {
                return false;
            }
            var userName = currentUser.LoggedInUser.UserName.ToLower();
            return userName == "gast" || userName == "guest";
        }
    }
}
