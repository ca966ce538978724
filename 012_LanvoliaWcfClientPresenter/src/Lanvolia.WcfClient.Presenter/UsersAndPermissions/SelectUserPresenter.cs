/*
 * Drives a view for finding and picking users. On load it copies the optional SelectUserParameter
 * into the view's toggles and search text. It then fills the grid with manufacturer managers when
 * the parameter limits them to manufacturers, or else runs a search on the preset pattern. Each
 * source of users (search, own domain, own company) goes through ShowUsers, which keeps the raw
 * result in _foundUsers. FilterShownUsers then builds the visible list from the view's two
 * toggles, so flipping a toggle refilters without calling the service again. The picked users
 * leave through UsersSelectedEvent on SessionEventAggregator, with deactivated and null entries
 * dropped.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Users;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.UsersAndPermissions
{
    /// <summary>
    /// Lets the user search and select users; the selection is published with the UsersSelectedEvent.
    /// </summary>
    public class SelectUserPresenter : SessionPresenter<ISelectUserView>, ISelectUserPresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly IUserService _userService;
        private readonly IManufacturerService _manufacturerService;
        /// <summary>
        /// The unfiltered result of the last ShowUsers call, read by FilterShownUsers. It starts as
        /// an empty list rather than null, so filtering can run before any search has happened.
        /// </summary>
        private List<User> _foundUsers = new List<User>();

        public SelectUserPresenter(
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
        /// The cast gives null when no parameter was passed or it is of another type, and every use
        /// below checks for that.
        /// </summary>
        private SelectUserParameter SelectUserParameter
        {
            get { return Parameter as SelectUserParameter; }
        }

        /// <summary>
        /// True when a parameter exists and its manufacturer limit is set, even to an empty list.
        /// With an empty list, ShowManufacturerResponsiblePersons then keeps no manager at all.
        /// </summary>
        public bool IsInManufacturerManagerMode
        {
            get { return SelectUserParameter != null && SelectUserParameter.LimitManufacturerManagersToManufacturers != null; }
        }

        public override void OnViewLoaded()
        {
            var parameter = SelectUserParameter;
            if (parameter != null)
            {
                View.ShellSelectionMode = parameter.GridSelectionMode;
                // When the parameter leaves these unset, deactivated users are shown and users
                // that are already selected are hidden.
                View.ShowDeactivedUsers = parameter.DefaultButtonStateForDeactivated ?? true;
                View.ShowSelectedUsers = parameter.DefaultButtonStateForSelectedUsers ?? false;
                View.SearchPattern = parameter.SearchTerm;
            }

            var user = _applicationContextProvider.User;
            // Own-domain search needs the UserSearchAtOwnDomain permission. Own-company listing
            // needs a logged-in user with a CompanyId, which ShowOwnCompanyUsers reads without a
            // null check.
            View.EnableGetOwnDomainUsersButton(user.HasPermission(GlobalPermissionFunction.UserSearchAtOwnDomain));
            View.EnableShowOwnCompanyUsersButton(user.LoggedInUser != null && user.LoggedInUser.CompanyId != null);

            // Manager mode takes precedence over a preset search term. With neither, the grid
            // stays empty until the user acts.
            if (IsInManufacturerManagerMode)
            {
                ShowManufacturerResponsiblePersons();
            }
            else if (!string.IsNullOrEmpty(View.SearchPattern))
            {
                SearchUsers();
            }

            // Sets the search, save and contact buttons from the current pattern and selection,
            // the same way the view's change handlers do later.
            SearchTermTextChanged();
            SelectedUserChanged();
            base.OnViewLoaded();
        }

        public void ShowOwnDomainUsers()
        {
            ShowUsers(_userService.GetOwnDomainUsers());
        }

        public void SelectUsersButtonClicked()
        {
            // Filters again although the save button is only enabled when every selected user is
            // selectable. A caller that skips the button therefore still cannot publish null or
            // deactivated users.
            var selectedUsers = View.SelectedUsers.Where(IsUserSelectable).ToList();
            SessionEventAggregator.GetEvent<UsersSelectedEvent>().Publish(selectedUsers);
        }

        public void SearchUsers()
        {
            if (string.IsNullOrWhiteSpace(View.SearchPattern))
            {
                return;
            }

            // Writes the term back into the parameter object, so that object holds the last search
            // actually run.
            if (SelectUserParameter != null)
            {
                SelectUserParameter.SearchTerm = View.SearchPattern;
            }

            ShowUsers(_userService.SearchUsers(View.SearchPattern));
        }

        public void SearchTermTextChanged()
        {
            View.EnableSearchButton(!string.IsNullOrWhiteSpace(View.SearchPattern));
        }

        public void SelectedUserChanged()
        {
            // A null selection counts as empty, which disables both buttons.
            var selectedUsers = View.SelectedUsers ?? new List<User>();
            // Example: two users selected, one of them deactivated. Any is true but All is false,
            // so saving is off, and contact details are off too because the count is not one.
            View.EnableSaveAndCloseButton(selectedUsers.Any() && selectedUsers.All(IsUserSelectable));
            View.EnableShowContactDetailsButton(selectedUsers.Count == 1);
        }

        public void FilterShownUsers()
        {
            // The filters chain lazily over the raw list and are evaluated once by ToList, so each
            // toggle change rebuilds the grid from _foundUsers.
            IEnumerable<User> users = _foundUsers;
            if (!View.ShowDeactivedUsers)
            {
                users = users.Where(u => !u.IsDeactivated);
            }

            if (!View.ShowSelectedUsers)
            {
                users = users.Where(u => !IsAlreadySelected(u));
            }

            View.UsersSearchResult = users.ToList();
        }

        public void ShowOwnCompanyUsers()
        {
            var ownCompanyId = _applicationContextProvider.User.LoggedInUser.CompanyId;
            // Only activated users come from the service, so the deactivated toggle changes
            // nothing for this list.
            ShowUsers(_userService.GetAllActivatedUsers().Where(u => u.CompanyId == ownCompanyId));
        }

        public void ShowManufacturerResponsiblePersons()
        {
            // Managers do not go through _foundUsers or the toggles; they fill their own result
            // property.
            var managers = _manufacturerService.GetAllManufacturerManager();
            var limitTo = SelectUserParameter == null ? null : SelectUserParameter.LimitManufacturerManagersToManufacturers;
            if (limitTo != null)
            {
                // Whenever a limit is set, managers with no manufacturer or no manufacturer id are
                // dropped.
                managers = managers.Where(m => m.Manufacturer != null && m.Manufacturer.Id != null && limitTo.Contains(m.Manufacturer.Id.Value)).ToList();
            }

            View.ManufacturerManagersSearchResult = managers;
        }

        public bool IsUserSelectable(User user)
        {
            return user != null && !user.IsDeactivated;
        }

        private void ShowUsers(IEnumerable<User> users)
        {
            // ToList reads the service result once, so later refilters do not query again.
            _foundUsers = users.ToList();
            FilterShownUsers();
        }

        private bool IsAlreadySelected(User user)
        {
            var parameter = SelectUserParameter;
            if (parameter == null)
            {
                return false;
            }

            // A user counts as already selected when its Id matches one in the first list or its
            // user name is in the second list; either list may be null.
            return (parameter.UsersWhichAreAlreadySelected != null && parameter.UsersWhichAreAlreadySelected.Any(u => u.Id == user.Id))
                || (parameter.UsersWhichAreAlreadySelectedByUserName != null && parameter.UsersWhichAreAlreadySelectedByUserName.Contains(user.UserName));
        }
    }
}
