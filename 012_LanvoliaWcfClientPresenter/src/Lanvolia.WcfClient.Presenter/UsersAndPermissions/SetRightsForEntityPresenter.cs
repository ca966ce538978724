/*
 * Manages which users get default logbook permissions for a node type or for devices. One of the
 * two Load methods fills `_targetPermissions` and a bound user list from the logbook service, and
 * the view shows that list. `AddUsers` opens a user selection shell, and `UsersSelected` creates a
 * default permission for each newly picked user. `RemoveUsers` deletes the matching permissions
 * after the view confirms. Each change updates the permission list and the user list together, and
 * `_currentEntityType` decides whether new permissions are made for devices or for
 * `_currentNodeType`.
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
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Logbook;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.UsersAndPermissions
{
    using Interfaces.General;

    public class SetRightsForEntityPresenter : SessionPresenter<ISetRightsForEntityView>, ISetRightsForEntityPresenter
    {
        #region fields
        private readonly ILogbookService _logbookService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Bound to the view's trees; each Load call replaces this instance rather than clearing
        /// it, so the view must be handed the new list again.
        /// </summary>
        private BindingList<User> _targetDefaultUsers;
        /// <summary>
        /// Read only when `_currentEntityType` is Node; `LoadDefaultPermissionsForDevices` leaves
        /// it unchanged.
        /// </summary>
        private NodeType _currentNodeType;
        private EntityType _currentEntityType;

        /// <summary>
        /// Permission records that match `_targetDefaultUsers` by `VisibleToUserId`; every load
        /// overwrites the list through the service's out parameter.
        /// </summary>
        private List<LogbookEntityTypeDefaultPermission> _targetPermissions = new List<LogbookEntityTypeDefaultPermission>();
        #endregion fields

        #region ctor
        public SetRightsForEntityPresenter(IApplicationContextProvider applicationContextProvider, IEventAggregator eventAggregator, ILogbookService logbookService, IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
            _logbookService = logbookService;
            _eventAggregator = eventAggregator;
        }
        #endregion ctor

        #region ViewEvents

        public override void OnViewLoaded()
        {
            // Subscribes before the lists are loaded, so selection changes in the bound trees
            // update the remove button.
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
            // The subscription lasts only for the `Publish` call below, so `UsersSelected` sees
            // only selections raised while the shell request is handled; any raised later are not
            // received.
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
                LogbookEntityTypeDefaultPermission entry = null;
                // If several permissions share the user's id, the last one found is used.
                foreach (LogbookEntityTypeDefaultPermission perm in _targetPermissions)
                {
                    if (perm.VisibleToUserId == user.Id)
                        entry = perm;
                }
                // A user without a matching permission record stays in the list untouched.
                if (entry != null)
                {
                    // The permission is removed from the service first, then from both local
                    // lists, keeping them in step.
                    _logbookService.RemoveDefaultPermission(entry);
                    _targetPermissions.Remove(entry);
                    _targetDefaultUsers.Remove(user);
                }
            }
        }

        #endregion ViewEvents

        #region Methoden

        public void LoadDefaultPermissions(NodeType nodeType)
        {
            _currentNodeType = nodeType;
            _currentEntityType = EntityType.Node;
            // The service returns the users and, through the out parameter, the matching
            // permission records.
            _targetDefaultUsers = new BindingList<User>(_logbookService.LoadDefaultPermissionsForNodeType(nodeType, out _targetPermissions));
            View.DestinationTreeUserList = _targetDefaultUsers;
        }

        public void LoadDefaultPermissionsForDevices()
        {
            _currentEntityType = EntityType.Device;
            // Switching the entity type to Device makes `UsersSelected` create device permissions;
            // the stored node type is kept.
            _targetDefaultUsers = new BindingList<User>(_logbookService.LoadDefaultPermissionsForDevice(out _targetPermissions));
            View.DestinationTreeUserList = _targetDefaultUsers;
        }


        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<UserTreeSelectionChangedEvent>().Subscribe(TreeSelectionChanged);
        }

        private void UnregisterEvents()
        {
            SessionEventAggregator.GetEvent<UserTreeSelectionChangedEvent>().Unsubscribe(TreeSelectionChanged);
        }

        private SelectUserParameter CreateSelectUserParameter()
        {
            // Passing the destination list lets the selection shell mark users who already have a
            // default permission.
            return new SelectUserParameter
            {
                CallingForm = View.ParentFormOrSelf,
                GridSelectionMode = GridSelectionMode.MultiSelectionMode,
                UsersWhichAreAlreadySelected = View.DestinationTreeUserList
            };
        }

        private void UsersSelected(List<User> selectedUsers)
        {
            foreach (var usr in selectedUsers)
            {
                // Users already listed with the same Id are skipped, so picking a user twice
                // creates only one permission; users with a null Id are skipped below.
                if (!_targetDefaultUsers.Any(trgUser => trgUser.Id == usr.Id))
                {
                    if (usr.Id != null)
                    {
                        // Example: with `_currentEntityType` Device and a user of Id 7,
                        // `AddNewDefaultPermissionForDevices(7)` is called; otherwise
                        // `AddNewDefaultPermissionForNode(7, _currentNodeType)` is called.
                        _targetPermissions.Add(_currentEntityType == EntityType.Device ? _logbookService.AddNewDefaultPermissionForDevices(usr.Id.Value) : _logbookService.AddNewDefaultPermissionForNode((int)usr.Id, _currentNodeType));
                        _targetDefaultUsers.Add(usr);
                    }
                }
            }
        }

        private void LoadUsers()
        {
            // Loads for the node type currently held, which is `NodeType`'s default value if
            // nothing set it before, and resets the entity type to Node.
            LoadDefaultPermissions(_currentNodeType);
            View.DestinationTreeUserList = _targetDefaultUsers;
            // Both trees share one list instance, so additions and removals show up in each.
            View.StandardRightsTreeUserList = _targetDefaultUsers;
        }

        private void TreeSelectionChanged(int unusedArgument)
        {
            // The event argument is ignored; the view is asked directly whether anything is
            // selected.
            View.SetRemoveUserButton(View.DestinationTreeHasSelectedItems());
        }
        #endregion Methoden
    }
}
