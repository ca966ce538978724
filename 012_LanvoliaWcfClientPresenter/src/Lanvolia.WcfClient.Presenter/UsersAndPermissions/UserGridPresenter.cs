/*
 * Grid of users that tracks the current selection and opens a detail shell for it.
 * SelectedUserChanged stores the row and toggles the contact-details button.
 * ShowContactDataOfSelectedUser publishes a CreateShellEvent for the user-detail shell. The shell
 * gets a one-user list, the grid's EditMode, and permission to switch modes.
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
    public class UserGridPresenter : SessionPresenter<IUserGridView>, IUserGridPresenter
    {
        private User _selectedUser;
        private readonly IEventAggregator _eventAggregator;

        public UserGridPresenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage, IEventAggregator eventAggregator)
            : base(applicationContextProvider, showMessage)
        {
            _eventAggregator = eventAggregator;
        }

        public void SelectedUserChanged(User selectedUser)
        {
            _selectedUser = selectedUser;
            // The button is enabled only while a row is selected, which matches the null guard in
            // ShowContactDataOfSelectedUser.
            View.EnableContactDetailsButton(_selectedUser != null);
        }

        public void ShowContactDataOfSelectedUser()
        {
            if (_selectedUser == null)
            {
                return;
            }

            // Passes a one-element list, so the detail view shows this user alone.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = View.CurrentSessionId, ShellName = ShellCreatorNames.UserDetail, Parameter = new PersonWithContactDataParameter { CallingForm = View.ParentFormOrSelf, ListOfUser = new List<User> { _selectedUser }, EditMode = EditMode, AllowSwitchEditMode = true } });
        }
    }
}
