/*
 * Manages which users may see a single logbook entry. On view load the entry is taken from the
 * shell parameter. `LoadUsers` then splits the users returned by the logbook service into those
 * holding an entry permission (destination tree) and the rest (standard rights tree). `AddUsers`
 * opens a user selection shell whose picks become new entry permissions, and `RemoveUsers` deletes
 * permissions after confirmation; both keep `_targetPermissions` and `_targetEntryUsers` in step.
 * The standard rights list is filled only on load and is not changed afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Logbooks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Logbooks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Logbook;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.UsersAndPermissions
{
    using Interfaces.General;

    public class SetRightsForEntryPresenter : SessionPresenter<ISetRightsForEntryView>, ISetRightsForEntryPresenter
    {
        #region fields
        private readonly ILogbookService _logbookService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Must be set, with a non-null Id, before `LoadUsers` runs, because that method casts the
        /// Id to int.
        /// </summary>
        private LogbookEntry _logbookEntry;
        private BindingList<User> _targetEntryUsers;
        private BindingList<User> _targetDefaultUsers;
        /// <summary>
        /// Filled through the service's out parameter in `LoadUsers`; each record's
        /// `VisibleToUserId` links it to a user.
        /// </summary>
        private List<LogbookEntryPermission> _targetPermissions;
        #endregion fields

        #region ctor
        public SetRightsForEntryPresenter(IApplicationContextProvider applicationContextProvider, IEventAggregator eventAggregator, ILogbookService logbookService, IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
            _logbookService = logbookService;
            _eventAggregator = eventAggregator;
        }
        #endregion ctor

        #region ViewEvents

        public override void OnViewLoaded()
        {
            // If `Parameter` is not a `SetRightsForEntryShellParameter`, the previously held entry
            // is kept.
            SetRightsForEntryShellParameter parameter = Parameter as SetRightsForEntryShellParameter;
            if (parameter != null)
                _logbookEntry = parameter.LogbookEntry;
            RegisterEvents();
            LoadUsers();
            base.OnViewLoaded();
        }

        public override void OnViewCleanup()
        {
            UnregisterEvents();
            base.OnViewCleanup();
        }

        public void AddUsers()
        {
            // The subscription lasts only for the `Publish` call below, so only selections raised
            // while the shell request is handled reach `UsersSelected`.
            SessionEventAggregator.GetEvent<UsersSelectedEvent>().Subscribe(UsersSelected);

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectUserShell,
                Parameter = CreateSelectUserParameter()
            });

            SessionEventAggregator.GetEvent<UsersSelectedEvent>().Unsubscribe(UsersSelected);
        }

        public void RemoveUsers(List<User> selectedUsers)
        {
            // Nothing is removed unless the view confirms the listed user names.
            if (!View.AskIfUsersShouldReallyBeRemoved(selectedUsers.Select(x => x.Text).ToList()))
                return;

            foreach (User user in selectedUsers)
            {
                LogbookEntryPermission entry = null;
                // The last permission whose `VisibleToUserId` matches the user is the one taken.
                foreach (LogbookEntryPermission perm in _targetPermissions)
                {
                    if (perm.VisibleToUserId == user.Id)
                        entry = perm;
                }
                // The permission is removed from the service before it leaves the local lists.
                _logbookService.RemovePermission(entry);
                _targetPermissions.Remove(entry);
                _targetEntryUsers.Remove(user);
            }
        }

        private SelectUserParameter CreateSelectUserParameter()
        {
            return new SelectUserParameter
            {
                CallingForm = View.ParentFormOrSelf,
                GridSelectionMode = GridSelectionMode.MultiSelectionMode,
                UsersWhichAreAlreadySelected = View.DestinationTreeUserList
            };
        }

        #endregion ViewEvents

        #region Methoden

        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<UserTreeSelectionChangedEvent>().Subscribe(TreeSelectionChanged);
        }

        private void UnregisterEvents()
        {
            SessionEventAggregator.GetEvent<UserTreeSelectionChangedEvent>().Unsubscribe(TreeSelectionChanged);
        }

        private void LoadUsers()
        {
            _targetDefaultUsers = new BindingList<User>();
            _targetEntryUsers = new BindingList<User>();
            // A user goes to the entry list if any returned permission matches its Id. Example:
            // users 3 and 5 with one permission for 5 put user 5 in the entry list and user 3 in
            // the standard rights list.
            foreach (User user in _logbookService.LoadLogbookEntryPermissionsByLogbookEntryId((int)(_logbookEntry.Id), out _targetPermissions))
            {
                bool hasEntry = false;
                foreach (LogbookEntryPermission perm in _targetPermissions)
                {
                    if (perm.VisibleToUserId == user.Id)
                        hasEntry = true;
                }
                if (hasEntry)
                    _targetEntryUsers.Add(user);
                else
                    _targetDefaultUsers.Add(user); 
            }
            // The destination tree shows users with entry permissions; the standard rights tree
            // shows the others.
            View.DestinationTreeUserList = _targetEntryUsers;
            View.StandardRightsTreeUserList = _targetDefaultUsers;
        }

        private void TreeSelectionChanged(int unusedArgument)
        {
            // The event argument is ignored; the view is asked directly whether anything is
            // selected.
            View.SetRemoveUserButton(View.DestinationTreeHasSelectedItems());
        }

        private void UsersSelected(List<User> selectedUsers)
        {
            foreach (var user in selectedUsers)
            {
                // Duplicates are checked only against the entry list, so a user shown under
                // standard rights can still be added and also stays in that list.
                if (!_targetEntryUsers.Any(trgUser => trgUser.Id == user.Id))
                {
                    if (user.Id != null)
                    {
                        // A permission is created only when both the user Id and the entry Id are
                        // present; otherwise the pick is dropped without notice.
                        if (_logbookEntry.Id != null)
                        {
                            _targetPermissions.Add(_logbookService.AddNewPermission(user.Id.Value, _logbookEntry.Id.Value));
                            _targetEntryUsers.Add(user);
                        }
                    }
                }
            }
        }

        #endregion Methoden
    }
}
