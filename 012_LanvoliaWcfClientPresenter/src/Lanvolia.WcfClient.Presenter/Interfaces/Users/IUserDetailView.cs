using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Users
{
    /// <summary>
    ///     Interface for the UserDetailView. The view communicates to the presenter only thru the members
    ///     of this interface.
    /// </summary>
    public interface IUserDetailView : IView
    {
        /// <summary>
        /// ContactData is the only read-write data member here. The user list, debug information
        /// and manufacturers are write-only.
        /// </summary>
        ContactData ContactData { get; set; }

        /// <summary>
        /// update the GridControl
        /// </summary>
        IList<User> ListOfUsers { set; }

        /// <summary>
        /// Sets the client debug information.
        /// </summary>
        FullUserInformation ClientDebugInformation { set; }

        /// <summary>
        /// Sets the manufacturer list
        /// </summary>
        List<Manufacturer> Manufacturers { set; }

        /// <summary>
        /// Gets the selected user (user from treeview or grid)
        /// </summary>
        User SelectedUser { get; }

        /// <summary>
        /// Sets the actual edit mode for the view
        /// </summary>
        void SetEditMode(bool enable);

        /// <summary>
        /// Each button has its own enable method, so the presenter sets every button explicitly.
        /// </summary>
        void EnableResetUserMustUpdateContactDataButton(bool enable);

        void EnableEditModeButton(bool enable);

        void EnableSaveButtons(bool enable);

        void SetCaption(string text);

        /// <summary>
        /// The contextual item is typed as object, so its type is not checked at compile time.
        /// </summary>
        void SetContextualItem(object contextualItem);

        /// <summary>
        /// SetNewUserName puts a changed name into the view. ShowUserNameIsAlreadyInUseError
        /// reports a clash instead.
        /// </summary>
        void SetNewUserName(string userName);

        void ShowUserNameIsAlreadyInUseError();

        void SetUserMustChangeContactDataIcon(bool showIcon);

        void SetUserContactDataAreOkIcon(bool showIcon);

        void EnableChangeUserNameButton(bool enable);

        void EnableCreateCompanyButton(bool enable);

        void ShowCompanyNameAlreadyExistsMessage();

        void EnableUserMustUpdateContactDataButton(bool enable);

        /// <summary>
        /// SetToggleUserIsActiveButton shows the user's state. EnableToggleUserActiveStateButton
        /// decides whether the button can be pressed.
        /// </summary>
        void SetToggleUserIsActiveButton(bool userIsEnabled);

        void EnableToggleUserActiveStateButton(bool enable);

        void InvokeSelectedContextualItemChangedEvent();

        void Close();
    }
}
