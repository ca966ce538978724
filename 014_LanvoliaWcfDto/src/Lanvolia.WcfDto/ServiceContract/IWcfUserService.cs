using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Lanvolia.WcfDto.ServiceContract
{
    /// <summary>
    /// Represents a user service provided on the web service
    /// </summary>
    [ServiceContract]
    [Attributes.StandardFaults]
    public interface IWcfUserService : IContract
    {
        /// <summary>
        /// Deactivates a user with a certain user id, if the logged on user has permission to do so
        /// </summary>
        /// <param name="userId">the id of an user</param>
        [OperationContract]
        void DeactivateUserWithUserId(int userId);

        /// <summary>
        /// Gets all users which are currently logged in on all cloud instances which aren't forbidden yet
        /// to show to the public.
        /// </summary>
        /// <remarks>
        /// Deactivated user accounts never appear in here.
        /// </remarks>
        [OperationContract]
        IList<Dtos.LoginStateUserDto> GetAllCurrentlyLoggedInAndNotLoggedInUsers();

        /// <summary>
        /// Gets all users which belong to a company which uses the email address
        /// domain of the logged on user.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Faults.MailDomainCouldNotBeParsedFault))]
        [FaultContract(typeof(Faults.NotAllowedForUsersWithFreemailDomainFault))]
        IList<Dtos.UserDto> GetCoworkersByBusinessEmailAddressDomain();

        /// <summary>
        /// Gets all users which are currently loggen in
        /// </summary>
        [OperationContract]
        IList<Dtos.OnlineUserDto> GetCurrentlyLoggedInUsers();

        /// <summary>
        /// Gets all users which are not logged in and at the same time belong to a company which uses the email address
        /// domain of the logged on user.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Faults.MailDomainCouldNotBeParsedFault))]
        [FaultContract(typeof(Faults.NotAllowedForUsersWithFreemailDomainFault))]
        IList<Dtos.OfflineUserDto> GetCurrentlyNotLoggedInCoworkers();

        /// <summary>
        /// Gets all users which are not logged in on all cloud instances which aren't forbidden yet
        /// to show to the public.
        /// </summary>
        /// <remarks>
        /// Deactivated user accounts never appear in here.
        /// </remarks>
        /// <returns>all users which are currently not loggen in</returns>
        [OperationContract]
        IList<Dtos.OfflineUserDto> GetCurrentlyNotLoggedInUsers();

        /// <summary>
        /// Operation names default to the method names, so renaming any member here changes the
        /// message action and breaks existing clients even if the signature stays the same.
        /// </summary>
        [OperationContract]
        Dtos.FullUserInformationDto GetFullInformationForUser(int userId);

        /// <summary>
        /// Looks up by user name rather than by id. Apart from whatever the interface-level
        /// attribute adds, no fault contract is declared for a name that matches nobody.
        /// </summary>
        [OperationContract]
        Dtos.UserDto GetUserByUserName(string userName);

        /// <summary>
        /// Gets a list of users which match the given search keyword.
        /// </summary>
        /// <returns>a list of users which match the given search keyword</returns>
        [OperationContract]
        IList<Dtos.UserDto> GetUsersBySearchKeyword(string searchKeyword);

        /// <summary>
        /// Reactivates a user with a certain user id, if the logged on user has permission to do so
        /// </summary>
        /// <param name="userId">the id of an user</param>
        [OperationContract]
        void ReactivateUserWithUserId(int userId);

        /// <summary>
        /// Saves legacy user data for the currently logged in user
        /// </summary>
        /// <param name="userData">the legacy user data (e.g. for Windows Forms) which should be saved on server</param>
        [OperationContract]
        void SaveLegacyUserDataForCurrentUser(byte[] userData);

        /// <summary>
        /// Changes the OEM id for the currently logged in user
        /// </summary>
        /// <remarks>
        /// We do not allow renaming the oem of other users than the currently logged in users and also
        /// don't allow to create new oems out of nowhere either, since this is too much of a risk
        /// of being always wrong with authorization.
        /// </remarks>
        /// <param name="oemId">the id of an oem</param>
        [OperationContract]
        void ChangeOemIdForCurrentUser(int oemId);

        /// <summary>
        /// Updates the user name for the user with the specified user id
        /// </summary>
        /// <param name="userId">the id of an user</param>
        /// <param name="newUserName">the new user name for the user</param>
        [OperationContract]
        [FaultContract(typeof(Faults.UserNameIsNotUniqueFault))]
        void UpdateUserNameForUserId(int userId, string newUserName);

        /// <summary>
        /// Gets all users which are logged in and at the same time belong to a company which uses the email address
        /// domain of the logged on user.
        /// </summary>
        /// <returns>user data</returns>
        [OperationContract]
        [FaultContract(typeof(Faults.MailDomainCouldNotBeParsedFault))]
        [FaultContract(typeof(Faults.NotAllowedForUsersWithFreemailDomainFault))]
        IList<Dtos.OnlineUserDto> GetCurrentlyLoggedInCoworkers();

        /// <summary>
        /// The bool result is part of the contract, so turning it into void or another type breaks
        /// clients built against this interface.
        /// </summary>
        [OperationContract]
        bool ResendAccountConfirmationMail();

        /// <summary>
        /// Counterpart of ResendAccountConfirmationMail that names the target user explicitly, and
        /// it shares the same bool result.
        /// </summary>
        [OperationContract]
        bool ResendAccountConfirmationMailForUser(String userName);

        /// <summary>
        /// Returns the same DTO as GetFullInformationForUser, but is keyed by a session Guid, so a
        /// caller holding only a session needs no user id.
        /// </summary>
        [OperationContract]
        Dtos.FullUserInformationDto GetFullInformationForSession(Guid sessionGuid);

        /// <summary>
        /// IList&lt;int&gt; goes over the wire as a plain sequence, so generated clients may see
        /// this parameter as an array rather than a list.
        /// </summary>
        [OperationContract]
        IList<Dtos.UserDto> GetUsersByIds(IList<int> ids);

        /// <summary>
        /// Get all users managed in this system.
        /// </summary>
        /// <remarks>Please use this only for statistic purposes and do not expose this to end users, because no authorization is checked</remarks>
        [OperationContract]
        IList<Dtos.UserDto> GetAllUsers();

        /// <summary>
        /// Shares the UserDto list shape with GetAllUsers, so client code can consume either result
        /// the same way.
        /// </summary>
        [OperationContract]
        IList<Dtos.UserDto> GetAllActivatedUsers();

        /// <summary>
        /// Collects all users that want a newsletter and returns their data as CSV-String
        /// </summary>
        /// <returns>csv string</returns>
        [OperationContract]
        string GetCsvOfAllUsersWhoWantANewsletter();

        /// <summary>
        /// Paired with UnsubscribeFromNewsletterForLoggedOnUser. Neither takes a user id, so these
        /// two operations can only change the caller's own subscription.
        /// </summary>
        [OperationContract]
        void SubscribeToNewsletterForLoggedOnUser();

        /// <summary>
        /// Mirror of SubscribeToNewsletterForLoggedOnUser, so keep the two signatures aligned.
        /// </summary>
        [OperationContract]
        void UnsubscribeFromNewsletterForLoggedOnUser();

        /// <summary>
        /// Save the setting for a user (create or delete or update the setting).
        /// </summary>
        [OperationContract]
        void SaveUserSettingsForCurrentUser(Dtos.UserSettingDto userSetting);

        /// <summary>
        /// Save the favorite nodeIds for a user - all current favorite nodes are overwritten with this new list
        /// </summary>
        /// <param name="nodeIds">the ids of the favorite nodes</param>
        [OperationContract]
        void SaveFavoriteNodesForCurrentUser(List<int> nodeIds);

        /// <summary>
        /// Returns all favorite nodes for the current user
        /// </summary>
        [OperationContract]
        IList<Dtos.NodeDto> GetFavoriteNodesForCurrentUser();
    }
}
