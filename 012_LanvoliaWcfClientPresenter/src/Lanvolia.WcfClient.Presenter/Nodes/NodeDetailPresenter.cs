/*
 * Presents one node for viewing and editing, handling its edit mode, its save and the permission
 * checks on its properties. On load it takes a node from the parameter or loads one by id, and
 * gives it to the view. A node passed in is edited as a clone, and the passed instance is kept as
 * the original. Saving writes the working node through the node service, copies it onto the
 * original and publishes NodeSavedEvent with it. The edit-mode flag, DataChanged and the node's
 * UpdateNode permission all go through UpdateViewButtons, which sets the button and grid states.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;
using Lanvolia.WcfClient.Presenter.PermissionHelper.Nodes;

namespace Lanvolia.WcfClient.Presenter.Nodes
{
    public class NodeDetailPresenter : SessionPresenter<INodeDetailView>, INodeDetailPresenter
    {
        private readonly INodeService _nodeService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IDeviceService _deviceService;
        private bool _editMode;
        /// <summary>
        /// Set only when the parameter carries a Node instance. A node loaded by id leaves this
        /// null, so saving it publishes no NodeSavedEvent.
        /// </summary>
        private Node _originalNode;
        
        public NodeDetailPresenter(IApplicationContextProvider applicationContextProvider, IDeviceService deviceService, INodeService nodeService,
                                          IShowMessage showMessage) : base(applicationContextProvider, showMessage)
        {
            _nodeService = nodeService;
            _applicationContextProvider = applicationContextProvider;
            _deviceService = deviceService;
        }

        public bool DataChanged { get; set; }
        public Node Node { get; private set; }

        public override void OnViewLoaded()
        {
            {
                var parameter = Parameter as NodeDetailParameter;
                if (parameter != null)
                {
                    if (parameter.Node != null)
                    {
                        // Edits go to the clone, so the caller's instance keeps its old values
                        // until SaveChanges copies them back; closing without saving leaves it
                        // untouched.
                        Node = parameter.Node.GetClone();
                        _originalNode = parameter.Node;
                    }
                    else if (parameter.NodeId != null)
                    {
                        Node = _nodeService.LoadNodeById(parameter.NodeId.Value);
                    }

                    View.Node = Node;
                    // Edit mode is taken from the parameter only; without a parameter it keeps its
                    // default of false.
                    _editMode = parameter.EditMode;
                }

                UpdateViewButtons();
            }
            base.OnViewLoaded();
        }

        /// <summary>
        /// An unsaved node has no Id yet, so the definitions of its parent are used. For example, a
        /// new node with Id null and ParentId 7 gets node 7's definitions. A node with neither gets
        /// an empty list, and so does a null Node.
        /// </summary>
        public List<DevicePropertyDefinition> GetDevicePropertyDefinitionsForNode()
        {
            if (Node?.Id != null)
            {
                return _deviceService.GetDevicePropertyDefinitionsForNode(Node.Id.Value).ToList();
            }

            if (Node?.ParentId != null)
            {
                return _deviceService.GetDevicePropertyDefinitionsForNode(Node.ParentId.Value).ToList();
            }

            return new List<DevicePropertyDefinition>();
        }

        public string GetLanguageCode()
        {
            return _applicationContextProvider.User.ConfigData.Custom.DataLanguage;
        }

        public void ChangeEditMode(bool enable)
        {
            _editMode = enable;
            UpdateViewButtons();
        }

        public void SaveChanges()
        {
            // DataChanged is cleared only after SaveNode returns, so if the save throws, the save
            // buttons stay enabled and the original node is not overwritten.
            _nodeService.SaveNode(Node);
            DataChanged = false;
            UpdateViewButtons();

            // The original is updated only after the service call, so listeners to NodeSavedEvent
            // see values that were actually saved.
            UpdateOriginalNodeAndPublishNodeSavedEvent();
            View.InvokeContextualItemChangedEvent();
        }

        public IEnumerable GetAvailableLanguages()
        {
            return _applicationContextProvider.Languages;
        }

        public void CloseView()
        {
            View.Close();
        }

        public void MarkDataAsChanged()
        {
            DataChanged = true;
            UpdateViewButtons();
        }

        public void UserHasPermissionForOemIsUnderContractProperty(out bool visibleAllowed, out bool readAllowed, out bool updateAllowed)
        {
            // Visibility and read share the same check here. The default-device and ordered-at
            // properties have a separate IsVisible test.
            visibleAllowed = readAllowed = HasPermissionForOemIsUnderContractProperty.Read(_applicationContextProvider, View.Node);
            updateAllowed = HasPermissionForOemIsUnderContractProperty.Update(_applicationContextProvider, View.Node);
        }

        public void UserHasPermissionForIsVisibleToAllUsersProperty(out bool visibleAllowed, out bool readAllowed, out bool updateAllowed)
        {
            // Unlike the OEM check above, this check takes only the node and not the application
            // context.
            visibleAllowed = readAllowed = HasPermissionForIsVisibleToAllUsersProperty.Read(View.Node);
            updateAllowed = HasPermissionForIsVisibleToAllUsersProperty.Update(View.Node);
        }

        public void UserHasPermissionForDefaultDeviceProperty(out bool visibleAllowed, out bool readAllowed, out bool updateAllowed)
        {
            visibleAllowed = HasPermissionForDefaultDeviceProperty.IsVisible(View.Node);
            readAllowed = HasPermissionForDefaultDeviceProperty.Read(View.Node);
            updateAllowed = HasPermissionForDefaultDeviceProperty.Update(View.Node);
        }

        public void UserHasPermissionForOrderedAtProperty(out bool visibleAllowed, out bool readAllowed, out bool updateAllowed)
        {
            visibleAllowed = HasPermissionForOrderedAtProperty.IsVisible(View.Node);
            readAllowed = HasPermissionForOrderedAtProperty.Read(View.Node);
            updateAllowed = HasPermissionForOrderedAtProperty.Update(View.Node);
        }

        public void UserHasPermissionForAllowCaeAssignmentProperty(out bool visibleAllowed, out bool readAllowed, out bool updateAllowed)
        {
            visibleAllowed = readAllowed = HasPermissionForAllowCaeAssignmentProperty.Read(View.Node);
            updateAllowed = HasPermissionForAllowCaeAssignmentProperty.Update(View.Node);
        }

        public void UserHasPermissionForAllowDeviceApprovementProperty(out bool visibleAllowed, out bool readAllowed, out bool updateAllowed)
        {
            visibleAllowed = readAllowed = HasPermissionForAllowDeviceApprovementProperty.Read(View.Node);
            updateAllowed = HasPermissionForAllowDeviceApprovementProperty.Update(View.Node);
        }

        public void UserHasPermissionForAllowRequestNewDevicePropertyy(out bool visibleAllowed, out bool readAllowed, out bool updateAllowed)
        {
            visibleAllowed = readAllowed = HasPermissionForAllowRequestNewDeviceProperty.Read(View.Node);
            updateAllowed = HasPermissionForAllowRequestNewDeviceProperty.Update(View.Node);
        }

        public void UserHasPermissionForPartsListMultiplierProperty(out bool visibleAllowed, out bool readAllowed, out bool updateAllowed)
        {
            visibleAllowed = readAllowed = HasPermissionForPartsListMultiplier.Read(View.Node);
            updateAllowed = HasPermissionForPartsListMultiplier.Update(View.Node);
        }

        private void UpdateOriginalNodeAndPublishNodeSavedEvent()
        {
            // The clone's values are copied onto the existing original rather than replacing the
            // reference, so other holders of that instance see the saved state. The event carries
            // that same instance.
            if (_originalNode != null)
            {
                Node.CloneTo(_originalNode);
                SessionEventAggregator.GetEvent<NodeSavedEvent>().Publish(_originalNode);
            }
        }

        private void UpdateViewButtons()
        {
            // The edit toggle and grid editing need both edit mode and UpdateNode permission. For
            // example, with edit mode on but no permission, the toggle shows unchecked and
            // disabled and the grid stays read-only. The save buttons depend only on DataChanged.
            var enableButton = Node.HasPermission(NodePermissionFunction.UpdateNode);
            View.CheckEditModeButton(_editMode && enableButton);
            View.EnableGridEditMode(_editMode && enableButton);
            View.EnableEditModeButton(enableButton);
            View.EnableSaveButtons(DataChanged);
        }
    }
}
