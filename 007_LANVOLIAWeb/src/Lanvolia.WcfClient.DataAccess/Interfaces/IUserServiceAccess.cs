using System;
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Aspects;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.ServiceContract;
using Autofac.Extras.DynamicProxy;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    /// <summary>
    /// Contains all methods of service proxy which will be
    /// used to communicate with users
    /// </summary>
    [Intercept(typeof(WcfOperationProvider))]
    [WcfServiceProvider(typeof(IWcfUserService))]
    public interface IUserServiceAccess : IServiceAccess
    {
        /// <summary>
        /// Soft-deactivates a user account
        /// </summary>
        /// <param name="userId">Id of the user</param>
        [LanvoliaGlobalAdminRole]
        void DeactivateUserWithUserId(int userId);

        /// <summary>
        /// Gets all logged in users including information regarding their session
        /// </summary>
        /// <returns>Logged in users</returns>
        [LanvoliaGlobalAdminRole]
        IEnumerable<OnlineUserDto> GetCurrentlyLoggedInUsers();

        /// <summary>
        /// Gets all coworkers (in the same OEM as the caller) who are not logged in
        /// </summary>
        /// <returns>Users that are not logged in</returns>
        [LanvoliaOemRoleGroup]
        IEnumerable<OfflineUserDto> GetCurrentlyNotLoggedInCoworkers();

        /// <summary>
        /// Gets all users who are not logged in
        /// </summary>
        /// <returns>Users that are not logged in</returns>
        [LanvoliaGlobalAdminRole]
        IEnumerable<OfflineUserDto> GetCurrentlyNotLoggedInUsers();

        /// <summary>
        /// Gets all the information for a user using the user id
        /// </summary>
        /// <param name="userId">User info requested for user with this user Id</param>
        /// <returns>Full information for a user</returns>
        [LanvoliaOwnDetailsOrGlobalAdminRole]
        FullUserInformationDto GetFullInformationForUser(int userId);

        /// <summary>
        /// Gets the own domain users.
        /// </summary>
        /// <returns>
        /// returns all users which are stored in the current domain with their guid and login names
        /// </returns>
        [LanvoliaOemRoleGroup]
        IEnumerable<UserDto> GetOwnDomainUsers();

        /// <summary>
        /// Gets the user by its username
        /// </summary>
        /// <param name="searchTerm">Name for the user</param>
        /// <returns>Users Data Transfer Object</returns>
        [LanvoliaOwnOemRoleGroup]
        UserDto GetUserByUserName(string searchTerm);

        /// <summary>
        /// Soft-reactivates a user account
        /// </summary>
        /// <param name="userId">Id of the user</param>
        [LanvoliaGlobalAdminRole]
        void ReactivateUserWithUserId(int userId);

        /// <summary>
        /// Searches the users by first name / last name / login name.
        /// </summary>
        /// <param name="searchTerm">The search term.</param>
        /// <returns>User Info</returns>
        [LanvoliaOwnOemRoleGroup]
        IEnumerable<UserDto> SearchUsers(string searchTerm);

        /// <summary>
        /// Change User Name for a user id
        /// </summary>
        /// <param name="userId">Id of the user whose name is changed</param>
        /// <param name="userName">The new user name</param>
        [LanvoliaOemRoleGroup]
        void UpdateUserNameForUserId(int userId, string userName);

        /// <summary>
        /// Return all the own coworkers that are logged in (means have an alive session)
        /// </summary>
        /// <returns>Returns a list of all the coworkers and the corresponding session dto</returns>
        [LanvoliaOemRoleGroup]
        IEnumerable<OnlineUserDto> GetCurrentlyLoggedInCoworkers();

        /// <summary>
        /// Gets all the information for a user using its session
        /// </summary>
        /// <param name="sessionGuid">Guid of the session to be used</param>
        /// <returns>Full information for a user</returns>
        [LanvoliaOperationRole]
        FullUserInformationDto GetFullInformationForSession(Guid sessionGuid);

        /// <summary>
        /// Returns a user dto for a specified user id
        /// </summary>
        /// <param name="userIds">user id to be used</param>
        /// <returns>user dto</returns>
        [LanvoliaOperationRole]
        IEnumerable<UserDto> GetUsersById(List<int> userIds);

        /// <summary>
        /// Returns all users except soft deleted users (not users with status USER_DELETED)
        /// </summary>
        /// <returns>List of all activated users</returns>
        [LanvoliaGlobalAdminRole]
        IEnumerable<UserDto> GetAllActivatedUsers();

        /// <summary>
        /// Resends a confirmation mail to the users email account (user must not be activated), callee has to be logged in
        /// </summary>
        /// <returns>the success of the operation</returns>
        [LanvoliaOperationRole]
        bool ResendAccountConfirmationMail();

        /// <summary>
        /// Resends a confirmation mail to the users email account (user must not be activated). Requirements: callee has to be the given user or
        /// must have the global admin role
        /// </summary>
        ///  <param name="username"> the users username</param>
        /// <returns>the success of the operation</returns>
        [LanvoliaOperationRole]
        bool ResendAccountConfirmationMail(string username);

        /// <summary>
        /// Returns all users names and mail addresses separated in a csv format, to be used as a newsletter group mail list
        /// </summary>
        /// <returns>the list for the newsletter group as csv</returns>
        [LanvoliaOperationRole]
        string GetCsvOfAllUsersWhoWantANewsletter();

        /// <summary>
        /// Registers the logged on user for the LANVOLIA newsletter
        /// </summary>
        [LanvoliaOperationRole]
        void SubscribeToNewsletterForLoggedOnUser();

        /// <summary>
        /// De-registers the logged on user from the LANVOLIA newsletter
        /// </summary>
        [LanvoliaOperationRole]
        void UnsubscribeFromNewsletterForLoggedOnUser();

        /// <summary>
        /// Allows to change the OEM of the logged in user.
        /// </summary>
        /// <param name="oemId">The OEM id to change to</param>
        [LanvoliaOperationRole]
        void ChangeOemIdForCurrentUser(int oemId);

        /// <summary>
        /// Save the user settings for the currently logged in user.
        /// </summary>
        /// <param name="userSetting">The user setting that will be stored for the currently logged in user.</param>
        [LanvoliaOperationRole]
        void SaveUserSettingsForCurrentUser(UserSettingDto userSetting);

        /// <summary>
        /// Gets the favorite nodes for currently logged in user.
        /// </summary>
        /// <returns>List of favorite nodes assigned to the user</returns>
        [LanvoliaOperationRole]
        IEnumerable<NodeDto> GetFavoriteNodesForCurrentUser();

        /// <summary>
        /// Saves the favorite nodes for currently logged in user.
        /// </summary>
        /// <param name="nodeIds">The node ids.</param>
        [LanvoliaOperationRole]
        void SaveFavoriteNodesForCurrentUser(List<int> nodeIds);
    }
}
