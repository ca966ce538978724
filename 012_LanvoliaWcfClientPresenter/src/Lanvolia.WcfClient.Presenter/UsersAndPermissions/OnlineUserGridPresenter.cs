/*
 * Tracks which entry is selected in a grid of online or offline users and, on request, opens a
 * read-only user detail shell for it. SelectedUserChanged stores the entry and enables the
 * contact-details button only when the entry carries a User. ShowContactDataOfSelectedUser depends
 * on that stored selection, checks the same condition again, and publishes a CreateShellEvent
 * carrying the view's session id and calling form.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Users;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.UsersAndPermissions
{
    public class OnlineUserGridPresenter : SessionPresenter<IOnlineUserGridView>, IOnlineUserGridPresenter
    {
        /// <summary>
        /// Set only by SelectedUserChanged; null until the grid first reports a selection.
        /// </summary>
        private OnlineOrOfflineUser _selectedUser;
        private readonly IEventAggregator _eventAggregator;

        public OnlineUserGridPresenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage, IEventAggregator eventAggregator)
            : base(applicationContextProvider, showMessage)
        {
            _eventAggregator = eventAggregator;
        }

        public void SelectedUserChanged(OnlineOrOfflineUser selectedUser)
        {
            _selectedUser = selectedUser;
            // An entry with a null User, or no entry at all, disables the button.
            View.EnableContactDetailsButton(_selectedUser != null && _selectedUser.User != null);
        }

        public void ShowContactDataOfSelectedUser()
        {
            // Guards against a call without a usable selection, so no shell request is built
            // around a null user.
            if (_selectedUser == null || _selectedUser.User == null)
            {
                return;
            }

            // The detail shell gets a one-element user list and both edit flags false, so it opens
            // read-only and cannot be switched into edit mode.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = View.CurrentSessionId, ShellName = ShellCreatorNames.UserDetail, Parameter = new PersonWithContactDataParameter { CallingForm = View.ParentFormOrSelf, ListOfUser = new List<User> { _selectedUser.User }, EditMode = false, AllowSwitchEditMode = false } });
        }
    }
}
