/*
 * Defines user operations: search, activate or deactivate, rename, and full information by user or
 * session. It also lists online or offline users and coworkers, and handles newsletters, OEM
 * choice and favorite nodes for the current user.
 */
namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Lanvolia.WcfClient.Common.Entities.Nodes;
    using Lanvolia.WcfClient.Common.Entities.Users;

    public interface IUserService
    {
        /// <summary>
        /// Takes both the user to save and a CurrentUser.
        /// </summary>
        void SaveUserData(User user, CurrentUser currentUser);

        List<User> SearchUsers(string searchTerm);

        IEnumerable<User> GetOwnDomainUsers();

        List<User> GetUserByUserName(string searchTerm);

        void DeactivateUserWithUserId(int userId);

        void ReactivateUserWithUserId(int userId);

        IEnumerable<OnlineOrOfflineUser> GetCurrentlyLoggedInUsers();

        IEnumerable<OnlineOrOfflineUser> GetCurrentlyNotLoggedInUsers();

        IEnumerable<OnlineOrOfflineUser> GetCurrentlyNotLoggedInCoworkers();

        FullUserInformation GetFullInformationForUser(int userId);

        void UpdateUserNameForUserId(int userId, string userName);

        IEnumerable<OnlineOrOfflineUser> GetCurrentlyLoggedInCoworkers();

        FullUserInformation GetFullInformationForSession(Guid sessionGuid);

        IEnumerable<User> GetUsersById(List<int> userIds);

        IList<User> GetAllActivatedUsers();

        /// <summary>
        /// The overload with no argument applies to the current user; the next one takes a user
        /// name.
        /// </summary>
        bool ResendAccountConfirmationMail();

        bool ResendAccountConfirmationMail(string username);

        /// <summary>
        /// Awaitable forms of the two full-information lookups; neither takes a CancellationToken.
        /// </summary>
        Task<FullUserInformation> GetFullInformationForUserAsync(int userId);

        Task<FullUserInformation> GetFullInformationForSessionAsync(Guid sessionGuid);

        /// <summary>
        /// Returns the newsletter subscribers as one CSV-formatted string.
        /// </summary>
        string GetCsvOfAllUsersWhoWantANewsletter();

        void SubscribeToNewsletterForLoggedOnUser();

        void UnsubscribeFromNewsletterForLoggedOnUser();

        void ChangeOemIdForCurrentUser(int oemId);

        IList<Node> GetFavoriteNodesForCurrentUser();

        /// <summary>
        /// Takes node ids, while the getter returns Node objects.
        /// </summary>
        void SaveFavoriteNodesForCurrentUser(List<int> nodeIds);
    }
}
