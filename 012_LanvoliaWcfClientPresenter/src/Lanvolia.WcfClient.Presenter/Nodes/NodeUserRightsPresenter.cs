/*
 * Shows and edits the user permissions on the node selected in the session, so that users can be
 * granted or removed as node manager, read-only user or read-write user on either the OEM side or
 * the supplier side. Each change of node or edit mode re-reads the node's child permissions from
 * the permission service into _permissions, filters them by the current node's read rights for the
 * view, and recomputes which buttons are enabled. Adding opens a user-selection shell through the
 * global event aggregator and collects the chosen users through a session event while that request
 * is published. Every add or delete then reloads the node, so the view always shows what the
 * service returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Userrights;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Nodes
{
    public class NodeUserRightsPresenter : SessionPresenter<INodeUserRightsView>, INodeUserRightsPresenter
    {

        #region Constructor
        /// <summary>
        /// Global aggregator, used only to ask for the user-selection shell; the session events
        /// come from SessionEventAggregator.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        private readonly IPermissionService _permissionService;
        /// <summary>
        /// Last node accepted by SelectedNodeChanged; it stays null until a node with an Id
        /// arrives.
        /// </summary>
        private Node _currentNode;
        /// <summary>
        /// Unfiltered permissions of the current node as the service returned them; the view gets a
        /// filtered copy.
        /// </summary>
        private List<NodePermissionEntryForQuickAdministration> _permissions;
        /// <summary>
        /// Last row reported by the view; SetButtonsAtView only checks it for null and reads the
        /// actual selection from View.SelectedPermissions.
        /// </summary>
        private NodePermissionEntryForQuickAdministration _selectedPermission;

        public NodeUserRightsPresenter(IPermissionService permissionService, IApplicationContextProvider applicationContextProvider, IShowMessage showMessage, IEventAggregator eventAggregator)
            : base(applicationContextProvider, showMessage)
        {
            _permissionService = permissionService;
            _eventAggregator = eventAggregator;
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Subscribed in OnViewLoaded and removed in OnViewCleanup, so the handlers only run while
        /// the view is alive.
        /// </summary>
        private void RegisterEvents()
        {
            this.SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModusChanged);
            this.SessionEventAggregator.GetEvent<NodeChangedEvent>().Subscribe(SelectedNodeChanged);
        }

        private void UnregisterEvents()
        {
            this.SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModusChanged);
            this.SessionEventAggregator.GetEvent<NodeChangedEvent>().Unsubscribe(SelectedNodeChanged);
        }


        /// <summary>
        /// The passed value is ignored: the button state is read from EditMode, and the node is
        /// reloaded so that the buttons are recomputed; if no node has been shown yet,
        /// SelectedNodeChanged returns at once.
        /// </summary>
        private void EditModusChanged(bool value)
        {
            View.CheckRibbonButtonEditMode(EditMode);
            SelectedNodeChanged(_currentNode);
        }

        #endregion

        #region View events
        public override void OnViewLoaded()
        {
            // Subscribing before the first node is loaded keeps node or edit-mode changes that are
            // raised during loading from being lost.
            RegisterEvents();

            var parameter = Parameter as NodeDetailParameter;
            if (parameter != null && parameter.Node != null)
            {
                SelectedNodeChanged(parameter.Node);
            }

            View.CheckRibbonButtonEditMode(EditMode);

            base.OnViewLoaded();
        }

        public override void OnViewCleanup()
        {
            UnregisterEvents();
            base.OnViewCleanup();
        }
        #endregion

        #region ViewHelper

        /// <summary>
        /// A null filter from GetListOfPermissionsAllowedToShow means the full list is shown;
        /// otherwise only non-null entries whose Function is in the filter are kept, so an empty
        /// filter shows nothing.
        /// </summary>
        private void UpdateViewFromModel()
        {
            var listOfPermissions = GetListOfPermissionsAllowedToShow();

            if (listOfPermissions == null)
            {
                View.ListOfPermisssion = _permissions;
            }
            else
            {
                var listOfPermission = _permissions
                    .Select(item => new { item, nodePermissionEntry = item})
                    .Where(item => item.nodePermissionEntry!=null)
                    .Where(item => listOfPermissions.Contains(item.nodePermissionEntry.Function))
                    .Select(item => item.item)
                    .ToList();
                View.ListOfPermisssion = listOfPermission;
            }
        }

        /// <summary>
        /// For example, a node with only ReadOemUserPermissions gives NodeManager, OemUserReadOnly
        /// and OemUserReadWrite, so the supplier entries are hidden; with both read rights the
        /// result is null (show all), and with neither it is an empty list.
        /// </summary>
        private List<NodePermissionFunction> GetListOfPermissionsAllowedToShow()
        {
            var result = new List<NodePermissionFunction>();

            if (_currentNode.HasPermission(NodePermissionFunction.ReadOemUserPermissions) &&
                _currentNode.HasPermission(NodePermissionFunction.ReadSupplierUserPermissions))
            {
                return null;
            }
            if (_currentNode.HasPermission(NodePermissionFunction.ReadOemUserPermissions))
            {
                result.Add(NodePermissionFunction.NodeManager);
                result.Add(NodePermissionFunction.OemUserReadOnly);
                result.Add(NodePermissionFunction.OemUserReadWrite);
            }

            if (_currentNode.HasPermission(NodePermissionFunction.ReadSupplierUserPermissions))
            {
                result.Add(NodePermissionFunction.SupplierManager);
                result.Add(NodePermissionFunction.SupplierUserReadOnly);
                result.Add(NodePermissionFunction.SupplierUserReadWrite);
            }

            return result;
        }

        /// <summary>
        /// Without a node, the add and delete buttons are disabled. Otherwise the add buttons need
        /// the matching update right and edit mode, and the supplier side also needs a project
        /// item.
        /// </summary>
        private void SetButtonsAtView()
        {
            if (_currentNode == null)
            {
                View.EnableAddOemUsersButton(false);
                View.EnableAddSupplierUsersButton(false);
                View.EnableDeleteButton(false);
                return;
            }

            var possibleOemUserNodePermissoin = _currentNode.HasPermission(NodePermissionFunction.UpdateOemUserPermissions);
            var possibleSupplierUserNodePermission = _currentNode.NodeType.IsProjectItem() && 
                _currentNode.HasPermission(NodePermissionFunction.UpdateSupplierUserPermissions);

            View.EnableAddOemUsersButton(possibleOemUserNodePermissoin && EditMode);
            View.EnableAddSupplierUsersButton(possibleSupplierUserNodePermission && EditMode);


            // Delete stays disabled unless a row has been reported and the user may update at
            // least one of the two sides.
            if (_selectedPermission != null && (possibleOemUserNodePermissoin || possibleSupplierUserNodePermission))
            {
                // Each selected entry must belong to a side that the user may update and must not
                // have the Direct indicator; the first entry that fails, or any function outside
                // the six known ones, disables delete and ends the method. An empty selection
                // passes the loop.
                foreach (var item in View.SelectedPermissions)
                {
                    var permissoin = item.Function;
                    switch (permissoin)
                    {
                        case NodePermissionFunction.NodeManager:
                        case NodePermissionFunction.OemUserReadOnly:
                        case NodePermissionFunction.OemUserReadWrite:
                            if (possibleOemUserNodePermissoin && item.Indicator != LevelIndicator.Direct)
                            {
                                continue;
                            }

                            View.EnableDeleteButton(false);
                            return;
                        case NodePermissionFunction.SupplierManager:
                        case NodePermissionFunction.SupplierUserReadOnly:
                        case NodePermissionFunction.SupplierUserReadWrite:
                            if (possibleSupplierUserNodePermission && item.Indicator != LevelIndicator.Direct)
                            {
                                continue;
                            }

                            View.EnableDeleteButton(false);
                            return;
                        default:
                            View.EnableDeleteButton(false);
                            return;
                    }
                }

                // Reached only when every selected entry passed, so delete then follows edit mode.
                View.EnableDeleteButton(EditMode);

                View.CheckRibbonButtonEditMode(EditMode);
            }
            else
            {
                View.EnableDeleteButton(false);
                View.CheckRibbonButtonEditMode(EditMode);
            }
        }
        #endregion

        #region AddPermission

        /// <summary>
        /// Sets the mode through the base class and then refreshes the buttons at once for the new
        /// EditMode.
        /// </summary>
        public void ChangeEditMode(bool b)
        {
            SetEditModeAndSendEditModeChangedEvent(b);
            SetButtonsAtView();
        }

        /// <summary>
        /// SelectUsers is evaluated last, so the selection shell only opens when there is a node
        /// with an Id. A cancelled selection leaves _selectedUser null and adds nothing. The other
        /// Add methods follow the same pattern with their own function.
        /// </summary>
        public void AddOemNodeManager()
        {
            if (_currentNode == null || !_currentNode.Id.HasValue || !SelectUsers())
            {
                return;
            }

            SetPermissions(_currentNode.Id.Value, NodePermissionFunction.NodeManager);
        }

        public void AddOemUserReadOnly()
        {
            if (_currentNode == null || !_currentNode.Id.HasValue || !SelectUsers())
            {
                return;
            }

            SetPermissions(_currentNode.Id.Value, NodePermissionFunction.OemUserReadOnly);
        }

        public void AddOemUserReadWrite()
        {
            if (_currentNode == null || !_currentNode.Id.HasValue || !SelectUsers())
            {
                return;
            }

            SetPermissions(_currentNode.Id.Value, NodePermissionFunction.OemUserReadWrite);
        }

        /// <summary>
        /// Supplier variants use the same guard; the button that leads here is only enabled for
        /// project items.
        /// </summary>
        public void AddSupplierNodeManager()
        {
            if (_currentNode == null || !_currentNode.Id.HasValue || !SelectUsers())
            {
                return;
            }

            SetPermissions(_currentNode.Id.Value, NodePermissionFunction.SupplierManager);
        }

        public void AddSupplierUserReadOnly()
        {
            if (_currentNode == null || !_currentNode.Id.HasValue || !SelectUsers())
            {
                return;
            }

            SetPermissions(_currentNode.Id.Value, NodePermissionFunction.SupplierUserReadOnly);
        }

        public void AddSupplierUserReadWrite()
        {
            if (_currentNode == null || !_currentNode.Id.HasValue || !SelectUsers())
            {
                return;
            }

            SetPermissions(_currentNode.Id.Value, NodePermissionFunction.SupplierUserReadWrite);
        }

        /// <summary>
        /// An empty or null list does nothing. The confirmation shows one "user -&gt; manufacturer"
        /// line per entry, and each entry is deleted on the service one by one.
        /// </summary>
        public void DeletePermission(IList<NodePermissionEntryForQuickAdministration> selectedPermissions)
        {
            if (selectedPermissions == null || selectedPermissions.Count == 0)
            {
                return;
            }
            var permissoinsAsList = selectedPermissions.Select(x => x.UserOrGroup.Text + " -> " + x.ManufacturerOrGroup.Text).ToList();
            if (!View.AskIfPermissionShouldReallyBeDeleted(permissoinsAsList))
            {
                return;
            }
            foreach (var item in selectedPermissions)
            {
                _permissionService.DeleteNodePermission(item);
                _permissions.Remove(item);
            }
            // Reloads from the service, so the view reflects the server state and not only the
            // local removal.
            SelectedNodeChanged(_currentNode);
        }


        public void SelectedRowChanged(NodePermissionEntryForQuickAdministration permission)
        {
            _selectedPermission = permission;

            SetButtonsAtView();
        }

        /// <summary>
        /// One service call per selected user; users without an Id are skipped. The node is then
        /// reloaded so the new entries appear.
        /// </summary>
        private void SetPermissions(int nodeId, NodePermissionFunction function)
        {
            foreach (var user in _selectedUser)
            {
                if (!user.Id.HasValue)
                {
                    continue;
                }

                _permissionService.SetNodePermission(nodeId, user.Id.Value, function);
            }
            SelectedNodeChanged(_currentNode);
        }
        #endregion

        #region InterprocessMessaggeEvents
        /// <summary>
        /// A null node or one without an Id is ignored and the previous node stays current.
        /// </summary>
        private void SelectedNodeChanged(Node node)
        {
            if (node == null || node.Id == null)
            {
                return;
            }

            _currentNode = node;
            _permissions = _permissionService.GetAllChildNodePermissions(node).Cast<NodePermissionEntryForQuickAdministration>().ToList();

            // Checks run in this order, so the first matching node type decides the help topic;
            // other node types get an empty topic.
            if (_currentNode.NodeType.IsMflItem())
            {
                View.SetHelpTopic("_mfl");
            }
            else if (_currentNode.NodeType.IsPoolItem())
            {
                View.SetHelpTopic("_chapter");
            }
            else if (_currentNode.NodeType.IsProjectItem())
            {
                View.SetHelpTopic("_project");
            }
            else
            {
                View.SetHelpTopic(string.Empty);
            }

            UpdateViewFromModel();
            SetButtonsAtView();
        }
        #endregion

        #region SelectUser

        /// <summary>
        /// Null means no users were delivered; it is filled only by UsersSelected.
        /// </summary>
        private List<User> _selectedUser = null;
        /// <summary>
        /// The result depends on UsersSelectedEvent arriving while Publish runs, because the
        /// handler is subscribed only around that call. If no event arrives in that window,
        /// _selectedUser stays null and the method returns false.
        /// </summary>
        private bool SelectUsers()
        {
            // Cleared first so that a selection from an earlier call is not reused.
            _selectedUser = null;
            SessionEventAggregator.GetEvent<UsersSelectedEvent>().Subscribe(UsersSelected);
            _eventAggregator
                .GetEvent<CreateShellEvent>()
                .Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.SelectUserShell,
                    Parameter = new SelectUserParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        GridSelectionMode = GridSelectionMode.MultiSelectionMode,
                        UsersWhichAreAlreadySelected = View.ListOfUsersWhichHaveDirectPermissionOnCurrentNode
                    }
                });

            SessionEventAggregator.GetEvent<UsersSelectedEvent>().Unsubscribe(UsersSelected);

            return _selectedUser != null;
        }

        private void UsersSelected(List<User> list)
        {
            _selectedUser = list;
        }


        #endregion



    }
}
