using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Navigation;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interaction;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;
using Lanvolia.WcfClient.Presenter.PermissionHelper.Devices;
using Lanvolia.WcfClient.Presenter.Properties;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
    /// <summary>
    /// used for requesting the approval of devices in mfl nodes
    /// </summary>
    public class TaskRequestDeviceApprovalForMflPresenter : SessionPresenter<ITaskRequestDeviceApprovalForMflView>, ITaskRequestDeviceApprovalForMflPresenter
    {
        /// <summary>
        /// the global service for mfl task specific actions like request device approval
        /// </summary>
        private readonly IMflTaskService _mflTaskService;

        /// <summary>
        /// context provider
        /// </summary>
        private readonly IApplicationContextProvider _applicationContextProvider;

        /// <summary>
        /// drag drop wrapper
        /// </summary>
        private readonly IDragDrop _dragDrop;

        /// <summary>
        /// clipboard wrapper
        /// </summary>
        private readonly IClipboard _clipboard;
        
        /// <summary>
        /// node service from business
        /// </summary>
        private readonly INodeService _nodeService;

        /// <summary>
        /// permission service from business
        /// </summary>
        private readonly IPermissionService _permissionService;

        /// <summary>
        /// application event aggregator
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskRequestDeviceApprovalForMflPresenter"/> class.
        /// </summary>
        /// <param name="mflTaskService">global mfl task service</param>
        /// <param name="applicationContextProvider">The application context provider.</param>
        /// <param name="showMessage">The show message.</param>
        /// <param name="dragDrop">global drag drop wrapper</param>
        /// <param name="clipboard">global clipboard</param>
        /// <param name="eventAggregator">global event bus</param>
        /// <param name="nodeService">node service from business layer</param>
        /// <param name="permissionService">permission service from business layer</param>
        public TaskRequestDeviceApprovalForMflPresenter(IMflTaskService mflTaskService, IApplicationContextProvider applicationContextProvider, IShowMessage showMessage, IDragDrop dragDrop, IClipboard clipboard, IEventAggregator eventAggregator, INodeService nodeService, IPermissionService permissionService)
            : base(applicationContextProvider, showMessage)
        {
            _mflTaskService = mflTaskService;
            _applicationContextProvider = applicationContextProvider;
            _dragDrop = dragDrop;
            _clipboard = clipboard;
            _eventAggregator = eventAggregator;
            _nodeService = nodeService;
            _permissionService = permissionService;
        }

        /// <summary>
        /// Gets the content to be dragged &amp; dropped.
        /// </summary>
        public DevicesClipboard DragDropContent
        {
            get
            {
                return _dragDrop.Peek<DevicesClipboard>();
            }
        }

        /// <summary>
        /// returns whether the dropped devices are from device cart
        /// </summary>
        public bool DevicesAreFromDevicesCart
        {
            get
            {
                return _dragDrop.DevicesAreFromDevicesCart;
            }
        }
        #region buttonHandling
        /// <summary>
        /// Create tasks button clicked
        /// </summary>
        public void SendAndCloseButtonClicked()
        {
            // The shell closes only when none of the three known service exceptions was caught.
            // Any other exception leaves this method and the shell stays open.
            var showedErrorMessage = false;
            // Only null is rejected here. Empty lists pass and reach the service, but
            // UpdateViewButton keeps the OK button disabled while either list is empty.
            if (View.Nodes == null)
            {
                View.ShowErrorMessageBox(StringResources.LID_NoMflSelected);
                return;
            }

            if (View.Devices == null)
            {
                View.ShowErrorMessageBox(StringResources.LID_NoDeviceSelected);
                return;
            }

            var taskRequest = new CreateMflTaskRequest { DeviceIds = new List<int>() };
            foreach (var device in View.Devices)
            {
                // Devices without an Id are left out of the request without any message. Nodes are
                // handled the same way below.
                if (device.Id != null)
                {
                    taskRequest.DeviceIds.Add((int)device.Id);
                }
            }

            taskRequest.NodeIds = new List<int>();
            foreach (var node in View.Nodes)
            {
                if (node.Id != null)
                {
                    taskRequest.NodeIds.Add((int)node.Id);
                }
            }

            taskRequest.Comment = View.Description;
            try
            {
                _mflTaskService.CreateMflTask(taskRequest);
            }
            catch (ManufacturerHasNoPremiumStatusException)
            {
                View.ShowwNoPremiumManufacturerDevicSelectedMessage();
                showedErrorMessage = true;
            }
            catch (NoPersonsResponsibleForNodeAreFoundException)
            {
                View.ShowNoPersonsResponsibleForNodeWereFoundMessage();
                showedErrorMessage = true;
            }
            catch (DeviceIsAlreadyApprovedByUniversalApprovalException)
            {
                View.ShowDeviceIslreadyApprovedByUniversalApprovalMessage();
                showedErrorMessage = true;
            }

            if (!showedErrorMessage)
            {
                View.CloseShell();
            }
        }

        /// <summary>
        /// Mfls select button clicked.
        /// </summary>
        public void SelectMfls()
        {
            // The handler is attached only while Publish runs, so a node is added only if the
            // select shell raises NodeSelectedEvent before Publish returns. A selection made after
            // that never reaches AddNewNode.
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(AddNewNode);

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.SelectNodeShell,
                    Parameter = CreateSelectNodeParameterToSelectMfl()
                });

            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(AddNewNode);
        }

        /// <summary>
        /// Devices select button clicked.
        /// </summary>
        public void SelectDevices()
        {
            var parameter = new SelectDeviceParameter
            {
                CallingForm = View.ParentFormOrSelf,
                GridSelectionMode = GridSelectionMode.MultiSelectionMode,
                AllowedManufacturerRankings = new List<ManufacturerRanking>
                    {
                        ManufacturerRanking.Premium,
                        ManufacturerRanking.Limited
                    },
                AllowedDeviceStatus = new List<DeviceStatus> { DeviceStatus.Active, DeviceStatus.Active, DeviceStatus.Temporary },
                NotSelectableDevices = View.Devices
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.SelectDevice,
                    Parameter = parameter
                });

            // SelectedDevices is read as soon as Publish returns, so this relies on the device
            // select shell filling the same parameter object before Publish returns. A null result
            // still refreshes the grid and the button state.
            AddDevices(parameter.SelectedDevices);
        }

        /// <summary>
        /// edit button enabled dependent on mfls and devices count and valid misessary
        /// </summary>
        public void UpdateViewButton()
        {
            // The OK button is enabled only when both lists are non-null and non-empty and all
            // mandatory fields are valid.
            View.OkButtonEnabled = View.Devices != null
                                   && View.Devices.Count > 0 && View.Nodes != null && View.Nodes.Count > 0
                                   && View.AreAllMandatoryFieldsValid();
        }

        #endregion

        /// <summary>
        /// execute drag &amp; drop operation
        /// </summary>
        /// <param name="isMoveAction">if true the dropped devices are moved otherwise they are copied</param>
        public void DoDragDrop(bool isMoveAction)
        {
            // DropAction and the cart flag are set before the content check, so they stay changed
            // even when nothing droppable is present.
            _dragDrop.DropAction = isMoveAction ? DropAction.Move : DropAction.Copy;
            // Devices dropped through this method are always marked as not coming from the devices
            // cart.
            _dragDrop.DevicesAreFromDevicesCart = false;

            if (!_dragDrop.Has<DevicesClipboard>())
            {
                return;
            }

            var devices = new List<ComposedDevice>();

            foreach (var composedDevice in _dragDrop.Peek<DevicesClipboard>().ComposedDevices)
            {
                // Devices already in the list are matched by Id and skipped, so dropping the same
                // devices twice adds nothing.
                if (View.Devices.Any(d => d.Id.Value == composedDevice.Id.Value) == false)
                {
                    devices.Add(composedDevice);
                }
            }

            View.Devices.AddRange(devices);
            View.RefreshDevicesGrid();
            UpdateViewButton();

            // Drop runs only after the devices are in the grid, using the action chosen above
            // (move or copy).
            _dragDrop.Drop(_dragDrop.DropAction);
        }

        /// <summary>
        /// check whether the clipboard content contains devices that can be added to the list of devices to be proposed for approval
        /// </summary>
        /// <param name="clipboardContent">content of the clipboard</param>
        /// <param name="isCopyPaste">paste was selected from context menu</param>
        /// <returns>true if clipboard content contains devices that can be added/pasted to the list of devices, otherwise false</returns>
        public bool DevicesCanBePasted(DevicesClipboard clipboardContent, bool isCopyPaste)
        {
            // With no clipboard content there is nothing to paste.
            if (clipboardContent == null)
            {
                return false;
            }

            // Drag and drop is always possible, regardless of what actually happened (i.e. cut, copy)
            // When copying from the context menu OTOH is not allowed in CutMode
            var copyIsPossible = !isCopyPaste || !_clipboard.IsClipboardActionCut;

            // Clipboard devices are passed to the permission check as Device. The paste is allowed
            // only when the permission check and the cut-mode rule above both pass.
            var devices = clipboardContent.ComposedDevices.Cast<Device>().ToList();
            var permission = HasPermissionForRequestMflApprovalTask.Apply(applicationContextProvider, devices);

            return copyIsPossible && permission;
        }

        /// <summary>
        /// open details of node
        /// </summary>
        /// <param name="nodeId">id of node</param>
        public void ShowNodeDetails(int nodeId)
        {
            var parmeter = new NodeDetailParameter
                               {
                                   CallingForm = View.ParentFormOrSelf,
                                   NodeId = nodeId,
                                   EditMode = EditMode,
                               };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.NodeDetail,
                    Parameter = parmeter
                });
        }

        /// <summary>
        /// show contact persons of node
        /// </summary>
        /// <param name="nodeId">node id</param>
        public void ShowContactPersons(int nodeId)
        {
            //--- node has to be loaded again to get all custom data fields (not only the id and the name are needed)
            var node = _nodeService.LoadNodeById(nodeId);

            // A node that cannot be reloaded, or that has no Id, ends the action without a
            // message.
            if (node == null || node.Id == null)
            {
                return;
            }

            var contactPersons = _permissionService.GetNodeManager(node.Id.Value);
            // No responsible persons found, whether null or an empty list, gives an information
            // message instead of an empty user list.
            if (contactPersons == null || contactPersons.Count == 0)
            {
                View.ShowMessageBox(StringResources.LID_NoResponsiblePersonDefinedForThisNodeOrAbove, StringResources.LID_StructureNodeResponsiblePersons);

                return;
            }

            var parameter = new PersonWithContactDataParameter
                                {
                                    CallingForm = View.ParentFormOrSelf,
                                    ListOfUser = contactPersons,
                                    Caption = StringResources.LID_StructureNodeResponsiblePersons,
                                    ItemForStatusBar = node,
                                    EditMode = false, AllowSwitchEditMode = true
                                };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.UserDetail,
                    Parameter = parameter
                });
        }

        /// <summary>
        /// navigate to node
        /// </summary>
        /// <param name="nodeId">id of node</param>
        public void NavigateToNode(int nodeId)
        {
            SessionEventAggregator.GetEvent<NavigateToEvent>().Publish(nodeId);
        }

        /// <summary>
        /// remove mfl from list of mfls to be proposed
        /// </summary>
        /// <param name="selectedNodes">mfl to be removed</param>
        public void RemoveMfls(IEnumerable<Node> selectedNodes)
        {
            foreach (var node in selectedNodes)
            {
                // Remove compares by equality. A node that is not in the list is ignored.
                View.Nodes.Remove(node);
            }

            UpdateViewButton();
        }

        /// <summary>
        /// remove devices from list of devices to be proposed
        /// </summary>
        /// <param name="selectedDevices">devices to be removed</param>
        public void RemoveDevices(IEnumerable<Device> selectedDevices)
        {
            foreach (var device in selectedDevices)
            {
                View.Devices.Remove(device);
            }

            // The device grid is refreshed explicitly after removing. After removing nodes only
            // the button state is updated.
            View.RefreshDevicesGrid();
            UpdateViewButton();
        }
          #region IBasePresenter_METHODS

        /// <summary>
        /// Called when the view is loaded
        /// </summary>
        public override void OnViewLoaded()
        {
            // New lists are created before the parameter is applied, so AddDevices and AddNodes
            // always have a list to add to. Devices use a BindingList so the grid can bind to it.
            View.Devices = new BindingList<Device>();
            View.Nodes = new List<Node>(); 
            
            //---nodes and device may be already there----
            var taskRequestDeviceApprovalParameter = Parameter as TaskRequestDeviceApprovalParameter;
            // The shell can be opened with no parameter or a parameter of another type. In that
            // case both lists start empty.
            if (taskRequestDeviceApprovalParameter != null)
            {
                AddDevices(taskRequestDeviceApprovalParameter.Devices);
                AddNodes(taskRequestDeviceApprovalParameter.Nodes);
            }
            // The button state is set before base.OnViewLoaded runs, and it stays correct when no
            // parameter was passed.
            UpdateViewButton();
            base.OnViewLoaded();
        }
        #endregion

        /// <summary>
        /// create parameter for mfl node select shell. admins cant create mfl approvals in catalog, current node will not be added to already proposed mfls
        /// </summary>
        /// <returns>select node parameter</returns>
        private SelectNodeParameter CreateSelectNodeParameterToSelectMfl()
        {
            var parameter = new SelectNodeParameter
                                {
                                    CallingForm = View.ParentFormOrSelf,
                                    Caption = "LID_SelectNodeShell_ChooseMfl",
                                    PreselectedNodeId = default(int?),
                                    MarkedNodeIds =
                                        View.Nodes.Select(node => node.Id != null ? node.Id.Value : 0).ToList(),
                                    AllowMultiSelection = true,
                                };

            // A missing CurrentOemId is passed as 0 through GetValueOrDefault.
            parameter.Nodes = _nodeService.GetNodesForCreateMflTask(CurrentOemId.GetValueOrDefault());

            return parameter;
        }

        /// <summary>
        /// add newly selected node to list to proposed mfls
        /// </summary>
        /// <param name="node">newly selected node</param>
        private void AddNewNode(Node node)
        {
            foreach (var searchNode in View.Nodes)
            {
                // Nodes are matched by Id. Because int? equality treats two nulls as equal, a node
                // without an Id is ignored when another node without an Id is already listed.
                if (searchNode.Id == node.Id)
                {
                    return;
                }
            }

            View.Nodes.Add(node);
            UpdateViewButton();
        }

        /// <summary>
        /// set list of nodes (mfls) to list of nodes to be proposed. if passed nodes are not mfls, an error message is shown
        /// </summary>
        /// <param name="nodes">initial list of nodes to be approved</param>
        private void AddNodes(IEnumerable<Node> nodes)
        {
            List<Node> nodesWhereAddApprovedDevices = new List<Node>();
            if (nodes != null)
            {
                foreach (var node in nodes)
                {
                    // Only nodes that allow adding approved devices are taken. The rest are
                    // collected and reported in one message. Unlike AddNewNode, this step does not
                    // check for duplicates.
                    if (node.AllowAddApprovedDevices)
                    {
                        View.Nodes.Add(node);
                    }
                    else
                    {
                        nodesWhereAddApprovedDevices.Add(node);
                    }
                }
            }

            if (nodesWhereAddApprovedDevices.Count > 0)
            {
                // Node names in the message are shown in the current user's data language.
                View.ShowNodesThatCannotBeAddedMessage(nodesWhereAddApprovedDevices,
                    _applicationContextProvider.User.ConfigData.Custom.DataLanguage);
            }

            UpdateViewButton();
        }

        /// <summary>
        /// set list of devices that should be approved to the passed list of devices
        /// </summary>
        /// <param name="devices">list of devices to be approved</param>
        private void AddDevices(IEnumerable<Device> devices)
        {
            if (devices != null)
            {
                // The foreach casts every element to ComposedDevice, so a plain Device in the
                // sequence throws InvalidCastException.
                foreach (ComposedDevice device in devices)
                {
                    // Devices are matched by Id value, so a device already in the list is skipped
                    // even when it is a different object.
                    if (View.Devices.Any(d => d.Id.Value == device.Id.Value) == false)
                    {
                        View.Devices.Add(device);
                    }
                }
            }
            View.RefreshDevicesGrid();
            UpdateViewButton();
        }
    }
}
