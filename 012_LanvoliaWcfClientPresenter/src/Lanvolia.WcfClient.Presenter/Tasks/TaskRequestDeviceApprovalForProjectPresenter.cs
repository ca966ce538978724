/*
 * Collects devices and project nodes in a view and, on OK, sends them with the view's description
 * as one project task request through the project task service. Devices arrive from four paths:
 * the view parameter at load, drag and drop, the device selection shell, and removal by the user.
 * Nodes arrive from the view parameter and the node selection shell. Each of these paths
 * de-duplicates or filters its input before adding it to the shared View.Devices and View.Nodes
 * lists. After each change the OK button state is recomputed. Node details, contact persons and
 * selection dialogs are opened by publishing CreateShellEvent requests tagged with the view's
 * session id.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Navigation;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interaction;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Helpers;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;
using Lanvolia.WcfClient.Presenter.Properties;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
    /// <summary>
    ///   Presenter class of <see cref="TaskRequestDeviceApprovalForProjectView" />
    /// </summary>
    public class TaskRequestDeviceApprovalForProjectPresenter : SessionPresenter<ITaskRequestDeviceApprovalForProjectView>, ITaskRequestDeviceApprovalForProjectPresenter
    {
        private readonly IProjectTaskService _projectTaskService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        /// <summary>
        /// Holds the shared drag state: the dragged payload, the DropAction and the
        /// DevicesAreFromDevicesCart flag. DoDragDrop writes this state and the two properties
        /// below read it.
        /// </summary>
        private readonly IDragDrop _dragDrop;
        private readonly IClipboard _clipboard;
        private readonly INodeService _nodeService;
        private readonly IPermissionService _permissionService;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        ///   Initializes a new instance of the <see cref="TaskRequestDeviceApprovalForProjectPresenter" /> class.
        /// </summary>
        /// <param name="projectTaskService"> The project task service. </param>
        /// <param name="applicationContextProvider"> The application context provider. </param>
        /// <param name="showMessage"> The show message. </param>
        /// <param name="dragDrop"> The drag drop. </param>
        /// <param name="clipboard"> The clipboard. </param>
        /// <param name="eventAggregator"> The event aggregator. </param>
        /// <param name="nodeService"> The node service. </param>
        /// <param name="permissionService"> Permission-Service Client. </param>
        public TaskRequestDeviceApprovalForProjectPresenter(IProjectTaskService projectTaskService,
                                                            IApplicationContextProvider applicationContextProvider,
                                                            IShowMessage showMessage,
                                                            IDragDrop dragDrop,
                                                            IClipboard clipboard,
                                                            IEventAggregator eventAggregator,
                                                            INodeService nodeService,
                                                            IPermissionService permissionService)
            : base(applicationContextProvider, showMessage)
        {
            // showMessage is passed only to the base class; the context provider is also kept here
            // because the paste permission check and AddNodes read the current user from it.
            _projectTaskService = projectTaskService;
            _applicationContextProvider = applicationContextProvider;
            _dragDrop = dragDrop;
            _clipboard = clipboard;
            _eventAggregator = eventAggregator;
            _nodeService = nodeService;
            _permissionService = permissionService;
        }

        /// <summary>
        /// Gets the drag drop devices content.
        /// </summary>
        /// <value>
        /// The drag drop content.
        /// </value>
        public DevicesClipboard DragDropContent
        {
            // Peek reads the dragged payload without completing the drag, so the view can inspect
            // it before DoDragDrop calls Drop.
            get { return _dragDrop.Peek<DevicesClipboard>(); }
        }

        /// <summary>
        /// Gets a value indicating whether devices are from devices cart (not from clipboard).
        /// </summary>
        public bool DevicesAreFromDevicesCart
        {
            get { return _dragDrop.DevicesAreFromDevicesCart; }
        }

        /// <summary>
        /// The drag drop.
        /// </summary>
        /// <param name="isMoveAction">The is move action.</param>
        public void DoDragDrop(bool isMoveAction)
        {
            // The action and the cart flag are written before the payload check, so they are
            // updated even when the method returns early with nothing to drop.
            _dragDrop.DropAction = isMoveAction ? DropAction.Move : DropAction.Copy;
            _dragDrop.DevicesAreFromDevicesCart = false;

            if (!_dragDrop.Has<DevicesClipboard>())
            {
                return;
            }

            List<ComposedDevice> newDevices = new List<ComposedDevice>();
            // Adds only devices whose Id is not already in the view. For example, with devices 5
            // and 7 shown and 7 and 9 dragged in, only 9 is added.
            foreach (ComposedDevice composedDevice in ((DevicesClipboard)_dragDrop.Peek()).ComposedDevices)
            {
                if (!View.Devices.Any(d => d.Id.Value == composedDevice.Id.Value))
                {
                    newDevices.Add(composedDevice);
                }
            }

            View.Devices.AddRange(newDevices);
            View.RefreshDevicesGrid();

            // Completes the drag with the action chosen above, after the grid already shows the
            // new devices.
            _dragDrop.Drop(_dragDrop.DropAction);
        }

        /// <summary>
        /// Checks if the devices in the clip board can be pasted.
        /// </summary>
        /// <param name="clipboardContent">Content of the clipboard.</param>
        /// <param name="isCopyPaste">if set to <c>true</c> [is copy paste].</param>
        /// <returns>Returns if the devices in the clip board can be pasted.</returns>
        public bool DevicesCanBePasted(DevicesClipboard clipboardContent, bool isCopyPaste)
        {
            if (clipboardContent == null)
            {
                return false;
            }

            // A drag and drop (isCopyPaste false) always passes this step; a clipboard paste
            // passes only if the clipboard action was not a cut.
            bool pasteIsCorrect = !isCopyPaste || !_clipboard.IsClipboardActionCut;

            List<Device> devices = clipboardContent.ComposedDevices.Cast<Device>().ToList();

            // Every pasted device goes through the project approval task permission rule against
            // the current application context.
            bool publicationContentRulesCheckOkay = PermissionHelper.Devices.HasPermissionForRequestProjectApprovalTask.Apply(_applicationContextProvider,devices);

            // Both conditions must hold. For example, a paste after a cut returns false even when
            // the permission rule passes.
            return pasteIsCorrect && publicationContentRulesCheckOkay;
        }

        /// <summary>
        /// Shows the details of the project task.
        /// </summary>
        /// <param name="nodeId">The id of the project task.</param>
        public void ShowNodeDetails(int nodeId)
        {
            // The detail shell opens in the same edit mode as this presenter and uses this view's
            // parent form as its owner.
            var nodeDetailParameter = new NodeDetailParameter
            {
                CallingForm = View.ParentFormOrSelf,
                NodeId = nodeId,
                EditMode = this.EditMode
            };

            _eventAggregator
                .GetEvent<CreateShellEvent>()
                .Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.NodeDetail,
                    Parameter = nodeDetailParameter
                });
        }

        /// <summary>
        /// Shows the contact persons.
        /// </summary>
        /// <param name="nodeId">The id of the project task.</param>
        public void ShowContactPersons(int nodeId)
        {
            Node node = _nodeService.LoadNodeById(nodeId);

            // An unknown node, or one without an Id, is ignored without any message to the user.
            if (node == null || !node.Id.HasValue)
            {
                return;
            }

            List<User> users = _permissionService.GetNodeManager(node.Id.Value);

            // A null or empty manager list shows a message box instead of opening an empty user
            // list.
            if (users == null || users.Count == 0)
            {
                View.ShowMsgBox(
                    StringResources.LID_NoResponsiblePersonDefinedForThisNodeOrAbove,
                    StringResources.LID_StructureNodeResponsiblePersons);
                return;
            }
            
            // The responsible persons open read-only, with the node shown in the status bar; the
            // user may switch to edit mode.
            _eventAggregator
                .GetEvent<CreateShellEvent>()
                .Publish(
                    new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId, 
                        ShellName = ShellCreatorNames.UserDetail, 
                        Parameter = new PersonWithContactDataParameter
                                    {
                                        CallingForm = View.ParentFormOrSelf, 
                                        ListOfUser = users, 
                                        Caption = StringResources.LID_StructureNodeResponsiblePersons, 
                                        ItemForStatusBar = node, 
                                        EditMode = false,
                                        AllowSwitchEditMode = true
                                    }
                    });
        }

        /// <summary>
        /// Navigates to the structure node with the passed id.
        /// </summary>
        /// <param name="nodeId">The id of the node to navigate to.</param>
        public void NavigateToNode(int nodeId)
        {
            // Publishes on the session-scoped aggregator, so only listeners in this session
            // navigate; shell creation elsewhere uses the global aggregator.
            SessionEventAggregator.GetEvent<NavigateToEvent>().Publish(nodeId);
        }

        /// <summary>
        /// OKs the button clicked.
        /// </summary>
        public void OkButtonClicked()
        {
            bool noCloseShell = false;

            // Devices and nodes without an Id are left out of the request rather than causing an
            // error.
            CreateProjectTaskRequest request = new CreateProjectTaskRequest { DeviceIds = new List<int>() }; 

            foreach (Device device in View.Devices)
            {
                    if (device.Id.HasValue)
                    {
                        request.DeviceIds.Add(device.Id.Value); 
                    }
            }

            request.NodeIds = new List<int>();

            foreach (Node node in View.Nodes)
            {
                if (node.Id.HasValue)
                {
                    request.NodeIds.Add(node.Id.Value);
                }
            }
            
            request.Comment = View.Description;

            try
            {
                // The three exceptions below each show their own message and keep the shell open
                // so the user can change the selection. Any other exception propagates, and
                // CloseShell is not reached.
                _projectTaskService.CreateProjectTask(request);
            }
            catch (ManufacturerHasNoPremiumStatusException)
            {
                View.ShowNoPremiumManufacturerDevicSelectedMessage();
                noCloseShell = true;
            }
            catch (NoPersonsResponsibleForNodeAreFoundException)
            {
                View.ShowNoPersonsResponsibleForNodeWereFoundMessage();
                noCloseShell = true;
            }
            catch (DeviceIsAlreadyApprovedByUniversalApprovalException)
            {
                View.ShowDeviceIslreadyApprovedByUniversalApprovalMessage();
                noCloseShell = true;
            }

            // The shell closes only when the task was created without a caught exception.
            if (!noCloseShell)
            {
                View.CloseShell();
            }
        }

        /// <summary>
        /// Selects Projects.
        /// </summary>
        public void SelectProjects()
        {
            // The subscription exists only while Publish runs. Nodes picked in the selection shell
            // reach AddNewNode only if the selection happens before Publish returns.
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(AddNewNode);
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                                              {
                                                  SessionId =
                                                      View.CurrentSessionId,
                                                  ShellName =
                                                      ShellCreatorNames
                                                      .SelectNodeShell,
                                                  Parameter =
                                                      CreateSelectNodeParameterToSelectProject()
                                              });

            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(AddNewNode);
        }

      /// <summary>
      /// void SelectDevices()
      /// </summary>
      public void SelectDevices()
      {
        // The picker offers multi-selection of devices from Limited or Premium manufacturers with
        // Active or Temporary status. It also receives the devices already listed, so they cannot
        // be picked again.
        SelectDeviceParameter selectDeviceParameter = new SelectDeviceParameter()
        {
          CallingForm = View.ParentFormOrSelf,
          GridSelectionMode = GridSelectionMode.MultiSelectionMode,
          AllowedManufacturerRankings = new List<ManufacturerRanking>()
                                          {
                                            ManufacturerRanking.Limited,
                                            ManufacturerRanking.Premium,
                                          },
          AllowedDeviceStatus = new List<DeviceStatus>()
                                {
                                  DeviceStatus.Active,
                                  DeviceStatus.Temporary,
                                  DeviceStatus.Temporary,
                                },
          NotSelectableDevices = View.Devices,
        };
        _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                                                     {
                                                       SessionId = View.CurrentSessionId,
                                                       ShellName = ShellCreatorNames
                                                                     .SelectDevice,
                                                       Parameter = selectDeviceParameter
                                                     });

        // SelectedDevices is read right after Publish, so this depends on the shell having filled
        // the parameter by the time Publish returns; AddDevices ignores a null result.
        AddDevices(selectDeviceParameter.SelectedDevices);
      }

        /// <summary>
        /// Updates the state of the view button.
        /// </summary>
        public void UpdateViewButton()
        {
            // The OK button is enabled only with at least one device, at least one node and valid
            // mandatory fields. The null checks come first, so Count is never read on a missing
            // list.
            View.OkButtonEnabled = View.Devices != null && View.Devices.Count > 0 && View.Nodes != null && View.Nodes.Count > 0 && View.AreAllMandatoryFieldsValid();
        }

        /// <summary>
        /// Removes the devices.
        /// </summary>
        /// <param name="selectedDevices">The selected devices.</param>
        public void RemoveDevices(IEnumerable<Device> selectedDevices)
        {
            // Removal goes through the shared list, so the grid must be refreshed afterwards to
            // show the change.
            foreach (Device device in selectedDevices)
            {
                View.Devices.Remove(device);
            }

            View.RefreshDevicesGrid();

            UpdateViewButton();
        }

        /// <summary>
        /// Removes the projects.
        /// </summary>
        /// <param name="selectedNodes">The selected nodes list..</param>
        public void RemoveProjects(IEnumerable<Node> selectedNodes)
        {
            foreach (Node node in selectedNodes)
            {
                // Unlike RemoveDevices, this does not refresh a grid; it only removes the nodes
                // and recomputes the button state.
                View.Nodes.Remove(node);
            }

            UpdateViewButton();
        }

        /// <summary>
        ///   Overridden. called by the framework when the view is loaded
        /// </summary>
        public override void OnViewLoaded()
        {
            // Fresh lists are created on every load, so any earlier content is dropped before the
            // parameter's devices and nodes are added.
            View.Devices = new BindingList<Device>();
            View.Nodes = new List<Node>();

            // The parameter is optional; without it the view starts empty and the OK button stays
            // disabled.
            var param = this.Parameter as TaskRequestDeviceApprovalParameter;

            if (param != null)
            {
                AddDevices(param.Devices);
                AddNodes(param.Nodes);
            }

            this.UpdateViewButton();
            // The base load runs last, after the lists and the button state are set.
            base.OnViewLoaded();
        }

        private SelectNodeParameter CreateSelectNodeParameterToSelectProject()
        {
            // Nodes already listed are marked in the picker, with a missing Id mapped to 0. The
            // candidate nodes are loaded for the current OEM, or for the default value when no OEM
            // id is set.
            var selectNodeParameter = new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                Caption = "LID_SelectNodeShell_ChooseProject",
                MarkedNodeIds =
                    View.Nodes.Select(
                        node => node.Id.HasValue ? node.Id.Value : 0).
                        ToList(),
                PreselectedNodeId = null,
                AllowMultiSelection = true,
                Nodes = _nodeService.GetNodesForCreateProjectTask(CurrentOemId.GetValueOrDefault())
          };
            return selectNodeParameter;
        }

        /// <summary>
        /// Receives nodes chosen in the selection shell through NodeSelectedEvent. It adds them
        /// without the AllowAddApprovedDevices filter that AddNodes applies.
        /// </summary>
        private void AddNewNode(Node node)
        {
            //Avoid double entry
            foreach (Node existingNode in View.Nodes)
            {
                // The Ids are nullable, so two nodes that both have no Id count as equal, and the
                // second one is skipped.
                if (existingNode.Id == node.Id)
                {
                    return;
                }
            }

            View.Nodes.Add(node);
            UpdateViewButton();
        }


        /// <summary>
        /// Accepts a null sequence. Nodes whose AllowAddApprovedDevices flag is true are added
        /// without a duplicate check. The rest are reported together in one message using the
        /// user's data language.
        /// </summary>
        private void AddNodes(IEnumerable<Node> nodes)
        {

            var failedNodes = new List<Node>();

            if (nodes != null)
            {
                foreach (var node in nodes)
                {
                    if (node.AllowAddApprovedDevices)
                    {
                        View.Nodes.Add(node);
                    }
                    else
                    {
                        failedNodes.Add(node);
                    }
                }
            }

            if (failedNodes.Count > 0)
            {
                View.ShowNodesThatCannotBeAddedMessage(failedNodes, _applicationContextProvider.User.ConfigData.Custom.
                    DataLanguage);
            }

            // Runs even when nothing was added, so the button state always matches the lists after
            // loading.
            UpdateViewButton();
        }

        /// <summary>
		/// Adds the devices.
		/// </summary>
		/// <param name="devices">The devices.</param>
		private void AddDevices(IEnumerable<Device> devices)
		{
		  if (devices != null)
		  {
        foreach (ComposedDevice device in devices)
        {
          if (!View.Devices.Any(d => d.Id.Value == device.Id.Value))
          {
            View.Devices.Add(device);
          }
        }
		  }

      // The grid refresh and button update also run when devices is null, for example when the
      // device selection shell returns nothing.
      View.RefreshDevicesGrid();

      UpdateViewButton();
		}


    }
}
