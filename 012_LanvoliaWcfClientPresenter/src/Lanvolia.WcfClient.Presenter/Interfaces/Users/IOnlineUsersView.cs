using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Users
{
    /// <summary>
    ///     Interface for the OnlineUsersView. The view communicates to the presenter only thru the members
    ///     of this interface.
    /// </summary>
    public interface IOnlineUsersView : IView
    {
        OnlineOrOfflineUser SelectedOnlineOrOfflineUser { get; }

        /// <summary>
        /// The user list.
        /// </summary>
        List<OnlineOrOfflineUser> UserList { set; }

        /// <summary>
        /// SelectedUserIds can hold several ids, while SelectedOnlineOrOfflineUser yields a single
        /// user.
        /// </summary>
        List<int> SelectedUserIds { get; }

        void EnableShowAllUsersButton(bool enable);

        void EnableShowUsersFromOwnDomainButton(bool isVisible);

        /// <summary>
        /// Both setters take the same FullUserInformation. This one shows all of it, and
        /// SetContactUserDataOnly shows only the contact part.
        /// </summary>
        void SetCompleteUserData(FullUserInformation fullUserInformation);

        void SetContactUserDataOnly(FullUserInformation fullUserInformation);

        void EnableGotoAdministrationButton(bool isVisible);

        void EnableEmailButton(bool enable);
    }
}
