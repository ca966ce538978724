/*
 * Lists and maintains the device property definitions that belong to an OEM node. On load it
 * subscribes to the session's edit-mode and node-change events and to the global definition-saved
 * event, and it drops those subscriptions on cleanup. Each accepted node change reloads the list
 * through the device service. Adding a definition or opening its details publishes a
 * CreateShellEvent that opens a separate detail shell. Deleting asks the user twice and then calls
 * the service before removing the entry from the view's list. Button states are recomputed from
 * the edit-mode flag, the node's UpdateOemPropertyDefinitions permission and whether a definition
 * is selected.
 */
using System;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;

namespace Lanvolia.WcfClient.Presenter.Nodes
{
    public class NodeOemSpecificFieldsPresenter : SessionPresenter<INodeOemSpecificFieldsView>, INodeOemSpecificFieldsPresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IDeviceService _deviceService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Set only by SelectedNodeChanged, and only to a node that has an Id; it is null until
        /// then.
        /// </summary>
        private Node _currentNode;
        private bool _editMode;

        public NodeOemSpecificFieldsPresenter(IApplicationContextProvider applicationContextProvider, IDeviceService deviceService, IEventAggregator eventAggregator, IShowMessage showMessage) :
            base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _deviceService = deviceService;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// A null-checked form of the permission test, used to decide how the detail view may edit
        /// a definition.
        /// </summary>
        private bool AllowedToUpdate
        {
            get { return _currentNode != null && _currentNode.HasPermission(NodePermissionFunction.UpdateOemPropertyDefinitions); }
        }

        public override void OnViewCleanup()
        {
            UnregisterEvents();

            base.OnViewCleanup();
        }

        public override void OnViewLoaded()
        {
            RegisterEvents();

            // The flag starts from the inherited EditMode and is then kept up to date by
            // ChangeEditMode and EditModeChangedEvent.
            _editMode = EditMode;

            NodeDetailParameter parameter = Parameter as NodeDetailParameter;
            if (parameter?.Node != null)
            {
                // The node passes through the same handler as NodeChangedEvent, so a node without
                // an Id is ignored here too.
                SelectedNodeChanged(parameter.Node);
            }

            base.OnViewLoaded();
        }

        public void ChangeEditMode(bool enabled)
        {
            _editMode = enabled;
            SetEditModeAndSendEditModeChangedEvent(enabled);
            UpdateViewButtons();
        }

        public void AddDevicePropertyDefinition()
        {
            // The new definition is tied to the current node by OemId. This needs _currentNode to
            // be set, which happens once SelectedNodeChanged accepts a node.
            var devicePropertyDefinition = new DevicePropertyDefinition
            {
                PropertyName = string.Empty,
                OemId = _currentNode.Id.Value
            };

            // This subscription lasts only until the Unsubscribe after Publish, and the handler
            // also removes itself after its first call. So the new definition reaches the list
            // only if the saved event fires within that span. DevicePropertyDefinitionSaved
            // receives the same event and refreshes the grid.
            _eventAggregator.GetEvent<DevicePropertyDefinitionSavedEvent>().Subscribe(DevicePropertyDefinitionAdded);
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.DevicePropertyDefinitionDetail,
                    Parameter = new DevicePropertyDefinitionDetailParameter()
                    {
                        CallingForm = View.ParentFormOrSelf,
                        DevicePropertyDefinition = devicePropertyDefinition,
                        EditMode = EditMode,
                        AllowEdit = true,
                        AllowSwitchEditMode = false
                    }
                });
            _eventAggregator.GetEvent<DevicePropertyDefinitionSavedEvent>().Unsubscribe(DevicePropertyDefinitionAdded);
        }

        public void DeleteDevicePropertyDefinition()
        {
            var definition = View.SelectedDevicePropertyDefinition;
            // A definition that has not been saved has no Id, so the method returns without
            // prompting or deleting.
            if (definition.Id == null)
                return;

            // The prompt shows the property name in the user's data language. A second
            // confirmation follows, and both must be accepted before anything is deleted.
            if (!ShowConfirmDeletion(View.ParentFormOrSelf, definition.PropertyName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage]))
                return;

            if (!View.AskIfDefinitionShouldReallyReallyReallyBeDeleted())
            {
                return;
            }
                
            // The service deletes first. If it throws, the entry stays in the view's list.
            _deviceService.DeleteDevicePropertyDefinition(View.SelectedDevicePropertyDefinition.Id.Value);
            View.DevicePropertyDefinitions.Remove(View.SelectedDevicePropertyDefinition);
        }

        public void SelectedDevicePropertyDefinitionChanged()
        {
            UpdateViewButtons();
        }

        public void ShowDevicePropertyDefinitionDetailView()
        {
            var definition = View.SelectedDevicePropertyDefinition;
            // The rights in the detail view depend on the node permission. Without
            // UpdateOemPropertyDefinitions it opens read-only and cannot switch into edit mode,
            // even while EditMode is on.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.DevicePropertyDefinitionDetail,
                    Parameter = new DevicePropertyDefinitionDetailParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        DevicePropertyDefinition = definition,
                        EditMode = EditMode && AllowedToUpdate,
                        AllowSwitchEditMode = AllowedToUpdate,
                        AllowEdit = AllowedToUpdate
                    }
                });
            // The grid is redrawn after the request is published, so changes made to the
            // definition while that request was handled become visible.
            View.RefreshGrid();
        }

        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<NodeChangedEvent>().Subscribe(SelectedNodeChanged);
            _eventAggregator.GetEvent<DevicePropertyDefinitionSavedEvent>().Subscribe(DevicePropertyDefinitionSaved);
        }

        private void UnregisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<NodeChangedEvent>().Unsubscribe(SelectedNodeChanged);
            _eventAggregator.GetEvent<DevicePropertyDefinitionSavedEvent>().Unsubscribe(DevicePropertyDefinitionSaved);
        }

        private void EditModusChanged(bool editMode)
        {
            _editMode = editMode;
            UpdateViewButtons();
        }

        private void SelectedNodeChanged(Node node)
        {
            // Nodes without an Id are ignored, which keeps the previous node and its list.
            if (node == null || node.Id == null)
            {
                return;
            }

            _currentNode = node;

            if (_currentNode.Id.HasValue)
                View.DevicePropertyDefinitions = _deviceService.GetDevicePropertyDefinitionsForNode(_currentNode.Id.Value).ToList();

            UpdateViewButtons();
        }

        private void DevicePropertyDefinitionSaved(DevicePropertyDefinition obj)
        {
            // This runs for every saved definition on the global aggregator, including saves made
            // from other views.
            View.RefreshGrid();
        }

        private void DevicePropertyDefinitionAdded(DevicePropertyDefinition devicePropertyDefinition)
        {
            View.DevicePropertyDefinitions.Add(devicePropertyDefinition);
            View.MoveToDevicePropertyDefinition(devicePropertyDefinition);
            _eventAggregator.GetEvent<DevicePropertyDefinitionSavedEvent>().Unsubscribe(DevicePropertyDefinitionAdded);
        }

        private void UpdateViewButtons()
        {
            // The Details button needs only a selection. Add needs both the permission and edit
            // mode, and Delete also needs a selection. For example, with edit mode on, permission
            // granted and nothing selected, Add is enabled while Delete and Details are disabled.
            var enable = _currentNode.HasPermission(NodePermissionFunction.UpdateOemPropertyDefinitions);
            var selected = View.SelectedDevicePropertyDefinition != null;

            View.CheckRibbonButtonEditMode(_editMode && enable);
            View.EnableShowDevicePropertyDefinitionDetailsButton(selected);
            View.EnableRibbonButtonEditMode(enable);
            View.EnableAddDevicePropertyDefinitionButton(enable && _editMode);
            View.EnableDeleteDevicePropertyDefinitionButton((enable && _editMode) && selected);
        }
    }
}
