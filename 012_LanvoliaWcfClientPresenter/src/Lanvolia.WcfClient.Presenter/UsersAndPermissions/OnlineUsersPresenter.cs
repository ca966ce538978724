/*
 * Fills the user list from the user service in one of three modes and shows details for the
 * selected entry. After OnViewLoaded enables buttons by permission, the list starts in the
 * online-only mode. Each selection change re-evaluates the administration and email buttons, then
 * loads details from the service. Complete data is loaded for an online entry, and only contact
 * data for an offline one. The actions open a detail or email shell through the application-wide
 * event aggregator, or navigate to administration through the session's aggregator, reading the
 * current selection back from the view.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Navigation;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Users;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.UsersAndPermissions
{
    /// <summary>
    /// Shows the users that are online (or, on request, all users or the users of the own domain)
    /// and the contact data of the selected one.
    /// </summary>
    public class OnlineUsersPresenter : SessionPresenter<IOnlineUsersView>, IOnlineUsersPresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly IUserService _userService;
        private readonly IManufacturerService _manufacturerService;

        public OnlineUsersPresenter(
            IApplicationContextProvider applicationContextProvider,
            IShowMessage showMessage,
            IEventAggregator eventAggregator,
            IUserService userService,
            IManufacturerService manufacturerService)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
            _userService = userService;
            _manufacturerService = manufacturerService;
        }

        /// <summary>
        /// The administration and email buttons start disabled because nothing is selected yet; the
        /// base handler runs only after the initial list is set.
        /// </summary>
        public override void OnViewLoaded()
        {
            var user = _applicationContextProvider.User;
            View.EnableShowAllUsersButton(user.HasPermission(GlobalPermissionFunction.ShowAllUsers));
            View.EnableShowUsersFromOwnDomainButton(user.HasPermission(GlobalPermissionFunction.UserSearchAtOwnDomain));
            View.EnableGotoAdministrationButton(false);
            View.EnableEmailButton(false);
            ShowOnlyOnlineUser();
            base.OnViewLoaded();
        }

        public void SelectedUserChanged(OnlineOrOfflineUser selectedOnlineUser)
        {
            var user = _applicationContextProvider.User;
            // The administration button needs both a selection and the AdminUserRights permission;
            // deselecting disables it.
            View.EnableGotoAdministrationButton(selectedOnlineUser != null && user.HasPermission(GlobalPermissionFunction.AdminUserRights));
            // The email button follows the view's set of selected ids rather than the single entry
            // passed in, so it stays enabled while any ids are selected and SendEMailTo is
            // granted.
            View.EnableEmailButton(View.SelectedUserIds != null && View.SelectedUserIds.Any() && user.HasPermission(GlobalPermissionFunction.SendEMailTo));

            // Buttons are updated first so that a null selection still disables them before
            // returning.
            if (selectedOnlineUser == null)
            {
                return;
            }

            // Online entries are looked up by session guid for the complete data; offline entries
            // have only an id and get contact data only.
            if (selectedOnlineUser.IsOnline)
            {
                View.SetCompleteUserData(_userService.GetFullInformationForSession(selectedOnlineUser.SessionGuid));
            }
            else
            {
                View.SetContactUserDataOnly(_userService.GetFullInformationForUser(selectedOnlineUser.Id));
            }

            SetContextualElement(selectedOnlineUser.User);
        }

        public void ShowAllUser(bool showDeactivatedUser)
        {
            // Logged-in users come first, then the not-logged-in ones, in the order the service
            // returns them.
            var users = _userService.GetCurrentlyLoggedInUsers().Concat(_userService.GetCurrentlyNotLoggedInUsers());
            if (!showDeactivatedUser)
            {
                // Entries without a User are kept; for example, of three entries (active,
                // deactivated, no User), two remain.
                users = users.Where(u => u.User == null || !u.User.IsDeactivated);
            }

            // ToList runs the service queries once, here, rather than each time the view
            // enumerates.
            View.UserList = users.ToList();
        }

        public void ShowUserFromOwnDomain()
        {
            // Unlike ShowAllUser, this mode applies no deactivated-user filter.
            View.UserList = _userService.GetCurrentlyLoggedInCoworkers().Concat(_userService.GetCurrentlyNotLoggedInCoworkers()).ToList();
        }

        public void ShowOnlyOnlineUser()
        {
            View.UserList = _userService.GetCurrentlyLoggedInUsers().ToList();
        }

        public void ShowPersonWithContactDataView()
        {
            var selected = View.SelectedOnlineOrOfflineUser;
            // Same guard as the grid presenter: an entry without a User cannot fill the detail
            // form.
            if (selected == null || selected.User == null)
            {
                return;
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.UserDetail,
                Parameter = new PersonWithContactDataParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    ListOfUser = new List<User> { selected.User },
                    EditMode = false,
                    AllowSwitchEditMode = false
                }
            });
        }

        /// <summary>
        /// Wraps the lookup in a list of zero or one elements, so a missing manufacturer yields an
        /// empty list rather than null.
        /// </summary>
        public IEnumerable<Manufacturer> GetManufacturerById(int manufacturerId)
        {
            var manufacturer = _manufacturerService.GetManufacturerById(manufacturerId);
            return manufacturer == null ? new List<Manufacturer>() : new List<Manufacturer> { manufacturer };
        }

        public void ShowUserInAdministrationView()
        {
            var selected = View.SelectedOnlineOrOfflineUser;
            // Only the selected entry is required here, not its User, because navigation is by
            // user name.
            if (selected == null)
            {
                return;
            }

            // Published on the session-scoped aggregator, so only listeners of this session react.
            SessionEventAggregator.GetEvent<NavigateToUserInAdministrationViewEvent>().Publish(selected.UserName);
        }

        /// <summary>
        /// Sends the view's current id selection, which the email button allows only when it is
        /// non-empty and permitted.
        /// </summary>
        public void SendEmail()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SendEmail,
                Parameter = new SendEmailParameter { UserIds = View.SelectedUserIds, CallingForm = View.ParentFormOrSelf }
            });
        }
    }
}
