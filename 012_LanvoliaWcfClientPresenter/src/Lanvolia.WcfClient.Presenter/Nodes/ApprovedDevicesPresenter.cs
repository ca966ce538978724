/*
 * Drives the approved-devices grid for one selected node. It loads the node's devices and decides
 * which buttons and link columns the view enables. It also creates, deletes or moves node-device
 * links and universal approvals. The current node arrives through NodeChangedEvent or a
 * NodeDetailParameter and is kept in _currentNode, which nearly every other member reads, so
 * SelectedNodeChanged has to run before add, delete, paste or button logic means anything. Adds
 * and deletes are cut into packets of 25 and wrapped as Action lists: up to 25 items run inline,
 * and larger sets are handed to a generic progress shell. Copy, cut, paste and drag-drop share the
 * clipboard content built by GetDevicesForClipboard, and removing source links after a cut or move
 * goes through the callback from GetCutOrMoveAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.Common;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Settings;
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Events.Navigation;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Events.UniversalApprovals;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Helpers;
using Lanvolia.WcfClient.Common.Interaction;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Microsoft.Practices.Prism.Events;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Presenter.Nodes
{
    /// <summary>
    /// View, EditMode, Parameter, SessionEventAggregator, CurrentOemId and
    /// SetEditModeAndSendEditModeChangedEvent are inherited from SessionPresenter, since none of
    /// them is declared in this class.
    /// </summary>
    internal class ApprovedDevicesPresenter : SessionPresenter<IApprovedDevicesView>, IApprovedDevicesPresenter
    {
        #region Fields

        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IQueryDevicesService _queryDevicesService;
        private readonly INodeService _nodeService;
        /// <summary>
        /// Application-wide aggregator used to open shells and to hear universal-approval additions
        /// and updates; session-scoped events go through SessionEventAggregator instead.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        private readonly IUniversalApprovalService _universalApprovalService;
        /// <summary>
        /// Shared copy/cut/paste store; its ClipboardContentChanged event is hooked in
        /// RegisterEvents so button states follow every clipboard change.
        /// </summary>
        private readonly IClipboard _devicesClipboard;
        private readonly IApplicationLifetimeContext _applicationLifetimeContext;
        /// <summary>
        /// Drag helper holding the pending drag payload, the move permission and the chosen drop
        /// action.
        /// </summary>
        private readonly IDragDrop _dragDrop;

        /// <summary>
        /// Node whose devices are shown; it is null until the first SelectedNodeChanged, and most
        /// permission, button and link logic reads it.
        /// </summary>
        private Node _currentNode;
        /// <summary>
        /// Filled as an out value by GetDevicesForNode in SelectedNodeChanged and read right after
        /// by CalcDynamicNodeDeviceLinkColumns to build the dynamic link columns.
        /// </summary>
        private List<Node> _nodesForApprovedColumns;
        /// <summary>
        /// Row last reported by SelectedDeviceRowChanged; AllowedToDelete requires it to be set
        /// even though it judges View.SelectedDevices.
        /// </summary>
        private ComposedDevice _selectedDevice;
        /// <summary>
        /// Unfiltered snapshot of the grid taken the first time a chapter filter is applied, so
        /// each later chapter choice filters the full list instead of the previous result; cleared
        /// on node change and on reload.
        /// </summary>
        private List<ComposedDevice> _cachedDevices;
        /// <summary>
        /// Chapter currently filtering the list; it is preselected when the chapter picker opens
        /// again.
        /// </summary>
        private Node _cachedNode;

        #endregion

        #region Constructors

        /// <summary>
        /// Only stores collaborators; nothing is subscribed until OnViewLoaded.
        /// </summary>
        public ApprovedDevicesPresenter(IQueryDevicesService queryDevicesService, INodeService nodeService,
            IApplicationContextProvider applicationContextProvider, IEventAggregator eventAggregator, IShowMessage showMessage,
             IUniversalApprovalService universalApprovalService, IClipboard devicesClipboard,
             IApplicationLifetimeContext applicationLifetimeContext, IDragDrop dragDrop)
            : base(applicationContextProvider, showMessage)
        {
            _queryDevicesService = queryDevicesService;
            _nodeService = nodeService;
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
            _universalApprovalService = universalApprovalService;
            _devicesClipboard = devicesClipboard;
            _applicationLifetimeContext = applicationLifetimeContext;
            _dragDrop = dragDrop;
        }

        #endregion

        #region Implementation of IApprovedDevicesPresenter

        public DevicesClipboard DragDropContent
        {
            // Reads the payload through Peek, the same call DoDragDrop uses before it calls Drop.
            get { return _dragDrop.Peek<DevicesClipboard>(); }
        }

        public bool IsAllowedToMoveDragDropDevices
        {
            get { return _dragDrop.IsAllowedToMove; }
        }

        public bool DevicesAreFromDevicesCart
        {
            get { return _dragDrop.DevicesAreFromDevicesCart; }
        }

        /// <summary>
        /// Checked in this order: a node must exist, must not be an approved MflPlant, must map to
        /// a link type other than Undefined, and must grant AddNodeDeviceLink; a null node never
        /// reaches the later checks.
        /// </summary>
        private bool AllowedToAdd
        {
            get
            {
                if (_currentNode == null)
                {
                    return false;
                }

                // KMP alle Knotenbenutzer dürfen Geräte einer KMP joinen
                if ((_currentNode.NodeType == NodeType.MflPlant) && (_currentNode.NodeStatus == NodeStatus.Approved))
                {
                    return false;
                }

                if (GetNodeDeviceLinkTypeForNode(_currentNode) == NodeDeviceLinkType.Undefined)
                {
                    return false;
                }

                return (_currentNode.HasPermission(NodePermissionFunction.AddNodeDeviceLink));
            }
        }

        /// <summary>
        /// Delete is only allowed for a selection the current node can actually unlink. Every
        /// selected item must be linked directly to the current node, and inside project nodes each
        /// must also carry a SpecialApproved link or be a universal approval. An empty selection
        /// with a focused row passes, because the loop then finds nothing to reject.
        /// </summary>
        private bool AllowedToDelete
        {
            get
            {
                // Both the node and the focused row must be set, though the row itself is not
                // inspected further.
                if (_currentNode == null || _selectedDevice == null)
                {
                    return false;
                }

                // Same rule as in AllowedToAdd: approved MflPlant nodes accept no link changes.
                if (_currentNode.NodeType == NodeType.MflPlant && _currentNode.NodeStatus == NodeStatus.Approved)
                {
                    return false;
                }

                if (!_currentNode.HasPermission(NodePermissionFunction.DeleteNodeDeviceLink))
                {
                    return false;
                }

                foreach (var selectedDevice in View.SelectedDevices)
                {
                    if (!IsDeviceLinkedToNode(selectedDevice, _currentNode))
                    {
                        return false;
                    }

                    // Example: in a project node, a device whose only link is an MflLink fails
                    // here, while a universal approval passes whatever its links are.
                    if (_currentNode.NodeType.IsProjectItem() && !IsDeviceSpecialApproved(selectedDevice) &&
                        selectedDevice.KindOfDevice != KindOfDevice.UniversalApproval)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Opens the device picker and adds links for whatever it reports through
        /// DevicesSelectedEvent.
        /// </summary>
        public void AddNodeDeviceLink()
        {
            // The handler is attached only while Publish runs, so a selection is acted on only if
            // the picker raises the event before Publish returns.
            SessionEventAggregator
                .GetEvent<DevicesSelectedEvent>()
                .Subscribe(DevicesSelectedForAddingDeviceToNode);

            // Items already linked to the current node are passed as not selectable, so existing
            // links are not offered again.
            var notSelectableDevices = View.DeviceList
                .Where(device => IsDeviceLinkedToNode(device, _currentNode))
                .Cast<Device>()
                .ToList();

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectDevice,
                Parameter = new SelectDeviceParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    NotSelectableDevices = notSelectableDevices,
                    GridSelectionMode = GridSelectionMode.MultiSelectionMode,
                    AllowedKindsOfDevice = GetAllowedKindOfDevicesForApproval(),
                    AllowedDeviceStatus = new List<DeviceStatus>
                    {
                        DeviceStatus.Active,
                        DeviceStatus.Active
                    }
                }
            });

            // Detached right after Publish so the handler does not stay attached for later
            // DevicesSelectedEvent publications in this session.
            SessionEventAggregator
                .GetEvent<DevicesSelectedEvent>()
                .Unsubscribe(DevicesSelectedForAddingDeviceToNode);
        }

        /// <summary>
        /// Passes the flag to the base edit-mode setter; EnableViewButtons also routes through here
        /// to force edit mode off when no edit permission exists.
        /// </summary>
        public void ChangeEditMode(bool b)
        {
            SetEditModeAndSendEditModeChangedEvent(b);
        }

        /// <summary>
        /// Asks for confirmation, deletes the selected links and universal approvals in packets,
        /// then updates the in-memory items. Each item loses its link to the current node, and
        /// items left with no links drop out of the grid.
        /// </summary>
        public void DeleteNodeDeviceLink()
        {
            if (_currentNode == null)
            {
                return;
            }

            // One message line per item: devices and device groups by their LanvoliaIdFull,
            // universal approvals by manufacturer, article number, article type and standard, each
            // followed by the node name.
            var messages = new List<string>();

            foreach (var device in View.SelectedDevices.Where(d => d.IsDeviceOrDeviceGroupItem()))
            {
                messages.Add(device.LanvoliaIdFull + " in " + CommonMultilanguageStringConverter.ToString(_currentNode.NodeName));
            }

            foreach (var device in View.SelectedDevices.Where(d => d.KindOfDevice == KindOfDevice.UniversalApproval))
            {
                messages.Add("[" + device.ManufacturerName + " | " + device.ArticleNumber + " | " + device.ArticleType +
                             " | " + device.Standard + "] in " + CommonMultilanguageStringConverter.ToString(_currentNode.NodeName));
            }

            // The second argument tells the dialog whether any universal approval is selected; a
            // negative answer returns before anything is deleted.
            if (!View.AskIfNodeDeviceLinksShouldReallyBeDeleted(messages,
                View.SelectedDevices.Any(x => x.KindOfDevice == KindOfDevice.UniversalApproval)))
            {
                return;
            }

            // Built from a copy of the selection, so packetising does not drain
            // View.SelectedDevices.
            var actionList = BuildActionListToDeleteNodeDeviceLinks(View.SelectedDevices.ToList());

            // Example: 25 selected items run inline here; 20 devices plus 6 approvals make 26, so
            // the progress shell gets two actions, one packet of 20 links and one of 6 approvals.
            if (View.SelectedDevices.Count <= 25)
            {
                foreach (var action in actionList)
                {
                    action();
                }
            }
            else
            {
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.GenericProgressView,
                    Parameter = new GenericProgressParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        PacketSizePerAction = 25,
                        TotalNumberOfItems = View.SelectedDevices.Count,
                        ActionList = actionList,
                        ViewCaption = View.GetDeleteNodeDeviceLinksFormCaption(),
                        ObjectTypeName = View.GetDevicesResourceName()
                    }
                });
            }

            // Single requires each selected item to hold exactly one link whose NodeId equals the
            // current node's id; zero or several matches throw.
            View.SelectedDevices.ForEach(d => d.NodeDeviceLinks.Remove(d.NodeDeviceLinks.Single(l => l.NodeId == _currentNode.Id.Value)));

            // Items still linked to other nodes stay visible; those whose last link was removed
            // leave the list.
            View.DeviceList.RemoveWhere(d => d.NodeDeviceLinks.Count <= 0);
        }

        /// <summary>
        /// Classifies a device against the current node. A direct link plus at least one more link
        /// gives FromUpperAndDirect, a direct link alone gives FromUpper, and links only to other
        /// nodes give FromLower. Example: with node 7 current, links to nodes 7 and 12 give a count
        /// of 2 and FromUpperAndDirect; a single link to node 12 gives FromLower.
        /// </summary>
        public LevelIndicator GetLevelIndicator(ComposedDevice device)
        {
            if (device == null)
            {
                return LevelIndicator.Undefined;
            }

            // Computed before the null check, yet it does not throw for null links:
            // IsDeviceLinkedToNode then returns false and the && skips the Count read.
            var deviceLinkedToTheCurrentNode = IsDeviceLinkedToNode(device, _currentNode);
            var linkedToTheCurrentNodeAndSubNodes = deviceLinkedToTheCurrentNode && device.NodeDeviceLinks.Count > 1;

            if (device.NodeDeviceLinks == null || device.NodeDeviceLinks.Count == 0)
            {
                return LevelIndicator.Undefined;
            }

            if (_currentNode.NodeType.IsProjectItem())
            {
                if (linkedToTheCurrentNodeAndSubNodes)
                {
                    return LevelIndicator.FromUpperAndDirect;
                }

                if (deviceLinkedToTheCurrentNode)
                {
                    return LevelIndicator.FromUpper;
                }

                return LevelIndicator.FromLower;
            }

            if (linkedToTheCurrentNodeAndSubNodes)
            {
                return LevelIndicator.FromUpperAndDirect;
            }
            if (deviceLinkedToTheCurrentNode)
            {
                return LevelIndicator.FromUpper;
            }

            return LevelIndicator.FromLower;
        }

        /// <summary>
        /// Matches any link whose NodeId equals node.Id. It returns false whenever no current node
        /// is set, whatever node is passed, and also for a null device or a null link list.
        /// </summary>
        public bool IsDeviceLinkedToNode(ComposedDevice device, Node node)
        {
            if (_currentNode == null || device?.NodeDeviceLinks == null)
            {
                return false;
            }

            return device.NodeDeviceLinks.Any(link => link.NodeId == node.Id);
        }

        /// <summary>
        /// True when the device has an MflLink to any node, not just the current one; the
        /// current-node test only short-circuits to false.
        /// </summary>
        public bool IsDeviceMflApproved(ComposedDevice device)
        {
            if (_currentNode == null || device?.NodeDeviceLinks == null)
            {
                return false;
            }

            return device.NodeDeviceLinks.Any(link => link.LinkType == NodeDeviceLinkType.MflLink);
        }

        /// <summary>
        /// Same pattern for SpecialApproved links; AllowedToDelete uses it to decide whether
        /// project-node items may be unlinked.
        /// </summary>
        public bool IsDeviceSpecialApproved(ComposedDevice device)
        {
            if (_currentNode == null || device?.NodeDeviceLinks == null)
            {
                return false;
            }

            return device.NodeDeviceLinks.Any(link => link.LinkType == NodeDeviceLinkType.SpecialApproved);
        }

        /// <summary>
        /// Subscriptions are in place before the initial node loads; without a NodeDetailParameter
        /// carrying a node, the presenter waits for NodeChangedEvent to get one.
        /// </summary>
        public override void OnViewLoaded()
        {
            RegisterEvents();

            var nodeDetailParameter = Parameter as NodeDetailParameter;

            if (nodeDetailParameter?.Node != null)
            {
                SelectedNodeChanged(nodeDetailParameter.Node);
            }

            base.OnViewLoaded();
        }

        /// <summary>
        /// Only records the focused row; buttons depend on it through AllowedToDelete, so they are
        /// recomputed at once.
        /// </summary>
        public void SelectedDeviceRowChanged(ComposedDevice device)
        {
            _selectedDevice = device;

            EnableViewButtons();
        }

        /// <summary>
        /// Either merges every database device into the current list or reloads the current node's
        /// own devices. Both paths end by dropping the chapter filter and its cached snapshot,
        /// because the list the snapshot came from has been replaced.
        /// </summary>
        public void GetDevicesForNode(bool showAllDevices)
        {
            if (showAllDevices)
            {
                LoadAllDevicesAndAddToExistingDeviceList();
            }
            else
            {
                SelectedNodeChanged(_currentNode);
            }

            View.ResetChapterFilterButton();
            _cachedDevices = null;
            _cachedNode = null;
        }

        /// <summary>
        /// Opens the history shell for the current node limited to the given device and
        /// universal-approval ids; ShowCompleteStructureNodeHistoryShell is the unfiltered variant.
        /// </summary>
        public void ShowStructureNodeHistoryShell(List<int> filterByDeviceIds, List<int> filterByUniversalApprovalIds)
        {
            if (_currentNode == null)
            {
                return;
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.StructureNodeHistoryShell,
                Parameter = new StructureNodeHistoryParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Node = _currentNode,
                    FilteredDeviceIds = filterByDeviceIds,
                    FilteredUniversalApprovalIds = filterByUniversalApprovalIds
                }
            });
        }

        /// <summary>
        /// Brings the link between device and node to the requested state and returns early when it
        /// already holds, so repeating a value causes no service call.
        /// </summary>
        public void UpdateNodeDeviceLink(ComposedDevice device, Node node, bool value)
        {
            var isLinked = IsDeviceLinkedToNode(device, node);

            if (value)
            {
                if (isLinked)
                {
                    return;
                }

                // A single device goes through the same packet pipeline as a multi-device add.
                AddNodeDeviceLinksForNode(new List<ComposedDevice> { device }, node);
            }
            else
            {
                if (!isLinked)
                {
                    return;
                }

                DeleteNodeDeviceLinkForNode(device, node);
            }
        }

        /// <summary>
        /// Opens the chapter picker with the chapters the node service returns for the current OEM
        /// id (its default value when unset). ChapterSelected is attached only while Publish runs,
        /// as in AddNodeDeviceLink.
        /// </summary>
        public void FilterByChapter()
        {
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(ChapterSelected);
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectNodeShell,
                Parameter = new SelectNodeParameter()
                {
                    CallingForm = View.ParentFormOrSelf,
                    Caption = "LID_SelectNodeShell_ChooseChapter",
                    PreselectedNodeId = _cachedNode?.Id,
                    Nodes = _nodeService.GetNodesForChapterFilterAtApprovedDevices(CurrentOemId.GetValueOrDefault())
                }
            });
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(ChapterSelected);
        }

        /// <summary>
        /// Geräte in der Zwischenablage ablegen
        /// </summary>
        public void CopySelectedDevices()
        {
            // Nothing is copied for an empty selection, because GetDevicesForClipboard then
            // returns null.
            var devices = GetDevicesForClipboard();

            if (devices != null)
            {
                _devicesClipboard.Copy(devices);
            }
        }

        /// <summary>
        /// CutDevices ausführen
        /// </summary>
        public void CutSelectedDevices()
        {
            // The clipboard also receives the callback from GetCutOrMoveAction, which deletes the
            // recorded links to this node when the clipboard invokes it.
            var devices = GetDevicesForClipboard();

            if (devices != null)
            {
                _devicesClipboard.Cut(devices, GetCutOrMoveAction(devices), null);
            }
        }

        /// <summary>
        /// PasteDevices ausführen
        /// </summary>
        public void PasteDevices()
        {
            // Needs a saved current node and clipboard content readable as DevicesClipboard.
            // Combined devices-and-approvals content goes through the overload that may ask about
            // universal approvals; plain content only links its devices. Paste is called on the
            // clipboard afterwards in both cases.
            if (_currentNode?.Id == null || !_devicesClipboard.Has<DevicesClipboard>())
            {
                return;
            }

            // The combined clipboard type is tried first with as; otherwise the content is cast to
            // the plain DevicesClipboard.
            var clipboard = _devicesClipboard.ClipboardContent as DevicesAndUniversalApprovalsClipboard;

            if (clipboard != null)
            {
                AddNodeDeviceLinksForNode(clipboard, _currentNode);
            }
            else
            {
                AddNodeDeviceLinksForNode(((DevicesClipboard)_devicesClipboard.ClipboardContent).ComposedDevices, _currentNode);
            }
            _devicesClipboard.Paste();
        }

        /// <summary>
        /// Event handlers are detached before the base cleanup so none of them reaches a torn-down
        /// view.
        /// </summary>
        public override void OnViewCleanup()
        {
            UnregisterEvents();

            base.OnViewCleanup();
        }

        /// <summary>
        /// Marks the drag as movable only when the selection could be deleted here and the node is
        /// a pool item, the node-side part of the Cut rule. The drag then starts with the clipboard
        /// payload and the link-removal callback.
        /// </summary>
        public void StartDragDropAction()
        {
            _dragDrop.IsAllowedToMove = AllowedToDelete && _currentNode.NodeType.IsPoolItem();
            var devices = GetDevicesForClipboard();
            _dragDrop.Drag(devices, GetCutOrMoveAction(devices));
        }

        /// <summary>
        /// Records copy or move on the drag helper and clears DevicesAreFromDevicesCart, then links
        /// the dropped items to the current node. It finishes by calling Drop with the recorded
        /// action.
        /// </summary>
        public void DoDragDrop(bool isMoveAction)
        {
            if (_currentNode?.Id == null || !_dragDrop.Has<DevicesClipboard>())
            {
                return;
            }

            _dragDrop.DropAction = isMoveAction ? DropAction.Move : DropAction.Copy;
            _dragDrop.DevicesAreFromDevicesCart = false;

            if (_dragDrop.Has<DevicesAndUniversalApprovalsClipboard>())
            {
                AddNodeDeviceLinksForNode(_dragDrop.Peek<DevicesAndUniversalApprovalsClipboard>(), _currentNode);
            }
            else
            {
                AddNodeDeviceLinksForNode(_dragDrop.Peek<DevicesClipboard>().ComposedDevices, _currentNode);
            }
            _dragDrop.Drop(_dragDrop.DropAction);
        }

        /// <summary>
        /// Decides whether content can land on the current node. Besides AllowedToAdd and an item
        /// list without temporary or erroneous entries, it requires edit mode and add permission.
        /// When the source node is known and the action is a cut or the source is the current node
        /// itself, the target must differ from the source and share its root type.
        /// </summary>
        public bool DevicesCanBePastedInGivenNode(DevicesClipboard clipboardContent, bool isCopyPaste)
        {
            if (_currentNode?.Id == null || clipboardContent == null || !AllowedToAdd || clipboardContent.ComposedDevices.ContainsTemporaryOrErroneousItems())
            {
                return false;
            }

            // Pool nodes take only content that has plain devices, because
            // AddApprovedDevicesToCurrentNode discards universal approvals there, so
            // approvals-only content would add nothing.
            if (_currentNode.NodeType.IsPoolItem() && clipboardContent is DevicesAndUniversalApprovalsClipboard &&
                !clipboardContent.ComposedDevices.Any())
            {
                return false;
            }

            bool isConcernedClipboardActionCut;

            // With isCopyPaste false the content is always judged as a copy, whatever the
            // clipboard holds.
            if (isCopyPaste)
            {
                isConcernedClipboardActionCut = _devicesClipboard.IsClipboardActionCut;
            }
            else
            {
                isConcernedClipboardActionCut = false;
            }

            if (EditMode && _currentNode.HasPermission(NodePermissionFunction.AddNodeDeviceLink))
            {
                // Example: a copy from node 5 into node 8 skips this branch and returns true; a
                // copy or cut from node 5 back into node 5 returns false; a cut from node 5 into
                // node 8 returns true only if IsEqualToRootType holds for the two node types.
                if (clipboardContent.SourceNodeId != null &&
                    clipboardContent.SourceNodeType != null &&
                    (isConcernedClipboardActionCut ||
                     clipboardContent.SourceNodeId.Value == _currentNode.Id.Value))
                {
                    return clipboardContent.SourceNodeId.Value != _currentNode.Id.Value &&
                           clipboardContent.SourceNodeType.Value.IsEqualToRootType(_currentNode.NodeType);
                }

                return true;
            }

            return false;
        }


        public UserSetting GetCurrentUserConfigData()
        {
            // Returns the logged-in user's settings from the application context.
            return _applicationContextProvider.User.ConfigData;
        }

        /// <summary>
        /// Opens the detail shell in edit mode, with mode switching off, for a new Temporary
        /// universal approval already tied to the current node through ApprovedInNodeId and Nodes.
        /// </summary>
        public void AddUniversalApproval()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.UniversalApprovalDetail,
                Parameter = new UniversalApprovalDetailParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    AllowSwitchEditMode = false,
                    EditMode = true,
                    IsNewUniversalApproval = true,
                    UniversalApproval = new UniversalApproval
                    {
                        ApprovedInNodeId = _currentNode.Id,
                        DeviceStatus = DeviceStatus.Temporary,
                        KindOfDevice = KindOfDevice.UniversalApproval,
                        Remark = new MultilanguageString(),
                        Nodes = new List<Node> {_currentNode}
                    }
                }
            });
        }

        /// <summary>
        /// Every device counts as approved on an Mfl node, and on a project node a device needs at
        /// least one link of any kind. All other node types, MflPlant and MflFolder included,
        /// return false.
        /// </summary>
        public bool DeviceIsApproved(ComposedDevice device)
        {
            if (_currentNode.NodeType.IsMflItem() && _currentNode.NodeType == NodeType.Mfl)
            {
                return true;
            }

            if (_currentNode.NodeType.IsProjectItem() && device.NodeDeviceLinks != null && device.NodeDeviceLinks.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same shell as ShowStructureNodeHistoryShell but with no id filters and
        /// ShowAllHistoryActions set.
        /// </summary>
        public void ShowCompleteStructureNodeHistoryShell()
        {
            if (_currentNode == null)
            {
                return;
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.StructureNodeHistoryShell,
                Parameter = new StructureNodeHistoryParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Node = _currentNode,
                    FilteredDeviceIds = null,
                    FilteredUniversalApprovalIds = null,
                    ShowAllHistoryActions = true
                }
            });
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The picker may return universal approvals, but AddNodeDeviceLinksForNode creates links
        /// only for devices and device groups.
        /// </summary>
        private static List<KindOfDevice> GetAllowedKindOfDevicesForApproval()
        {
            return new List<KindOfDevice>
            {
                KindOfDevice.Device,
                KindOfDevice.DeviceGroup,
                KindOfDevice.UniversalApproval
            };
        }

        /// <summary>
        /// Manufacturer root and the project types give SpecialApproved, Mfl and MflPlant give
        /// MflLink, and MflFolder gives ChapterLink. Any other type gives Undefined, which blocks
        /// adding, the add buttons, the universal-approval button and the history buttons.
        /// </summary>
        private static NodeDeviceLinkType GetNodeDeviceLinkTypeForNode(Node node)
        {
            switch (node.NodeType)
            {
                case NodeType.ManufacturerRoot:
                case NodeType.Project:
                case NodeType.ProjectContract:
                case NodeType.ProjectPlant:
                case NodeType.ProjectFolder:
                case NodeType.ProjectSubSection:
                case NodeType.ProjectSubsystem:
                    return NodeDeviceLinkType.SpecialApproved;
                case NodeType.Mfl:
                case NodeType.MflPlant:
                    return NodeDeviceLinkType.MflLink;
                case NodeType.MflFolder:
                    return NodeDeviceLinkType.ChapterLink;
            }

            return NodeDeviceLinkType.Undefined;
        }

        /// <summary>
        /// Session events (edit mode, node change, navigation) come from the session aggregator and
        /// universal-approval changes from the application aggregator. UnregisterEvents has to
        /// mirror each subscription here.
        /// </summary>
        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<NodeChangedEvent>().Subscribe(SelectedNodeChanged);
            _eventAggregator.GetEvent<UniversalApprovalDatasetAdded>().Subscribe(UniversalApprovalAdded);
            _eventAggregator.GetEvent<UniversalApprovalDatasetUpdated>().Subscribe(UniversalApprovalUpdated);
            SessionEventAggregator.GetEvent<NavigateToApprovedDeviceEvent>().Subscribe(NavigateToDeviceById);
            _devicesClipboard.ClipboardContentChanged += DevicesClipboardContentChanged;
        }

        private void UnregisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<NodeChangedEvent>().Unsubscribe(SelectedNodeChanged);
            _eventAggregator.GetEvent<UniversalApprovalDatasetAdded>().Unsubscribe(UniversalApprovalAdded);
            _eventAggregator.GetEvent<UniversalApprovalDatasetUpdated>().Unsubscribe(UniversalApprovalUpdated);
            SessionEventAggregator.GetEvent<NavigateToApprovedDeviceEvent>().Unsubscribe(NavigateToDeviceById);
            _devicesClipboard.ClipboardContentChanged -= DevicesClipboardContentChanged;
        }

        /// <summary>
        /// When the approval was approved in the current node, that node is appended to its Nodes
        /// before the grid refresh; the list itself is not changed.
        /// </summary>
        private void UniversalApprovalUpdated(UniversalApproval universalApproval)
        {
            if ((_currentNode.Id != null) && (_currentNode.Id.Value == universalApproval.ApprovedInNodeId))
            {
                universalApproval.Nodes.Add(_currentNode);
            }

            View.RefreshDevicesGrid();
        }

        /// <summary>
        /// Same node bookkeeping, then the approval is appended to the grid whichever node is
        /// current.
        /// </summary>
        private void UniversalApprovalAdded(UniversalApproval universalApproval)
        {
            if ((_currentNode.Id != null) && (_currentNode.Id.Value == universalApproval.ApprovedInNodeId))
            {
                universalApproval.Nodes.Add(_currentNode);
            }

            View.DeviceList.Add(universalApproval);
            View.RefreshDevicesGrid();
        }

        /// <summary>
        /// Splits devices and universal approvals into separate packets of at most 25 and returns
        /// one action per packet, device packets first. Example: 30 devices and 3 approvals give
        /// packets of 25, 5 and 3, so three actions.
        /// </summary>
        private List<Action> BuildActionListToDeleteNodeDeviceLinks(List<ComposedDevice> devices)
        {
            var composedDeviceNodeDeviceLinkPackets = new List<List<NodeDeviceLink>>();
            var universalApprovalPackets = new List<List<UniversalApproval>>();
            var composedDevices = devices
                .Where(d => d.IsDeviceOrDeviceGroupItem())
                .ToList();
            var universalApprovals = devices
                .Where(d => d.KindOfDevice == KindOfDevice.UniversalApproval)
                .ToList();

            while (composedDevices.Count > 0)
            {
                composedDeviceNodeDeviceLinkPackets.Add(GetNodeDeviceLinkPackages(composedDevices.Take(25).ToList()));
                // RemoveRange drains the working list from the front, capped at what is left, for
                // example 5 on the second round above.
                composedDevices.RemoveRange(0, composedDevices.Count >= 25 ? 25 : composedDevices.Count);
            }

            while (universalApprovals.Count > 0)
            {
                // Cast throws if an item marked UniversalApproval is not a UniversalApproval
                // object.
                universalApprovalPackets.Add(universalApprovals.Take(25).Cast<UniversalApproval>().ToList());
                universalApprovals.RemoveRange(0, universalApprovals.Count >= 25 ? 25 : universalApprovals.Count);
            }

            // Each lambda captures its own packet t, so actions run later by the progress shell
            // still delete the right items.
            return composedDeviceNodeDeviceLinkPackets.Select<List<NodeDeviceLink>, Action>(t => (() => { DeleteNodeDeviceLinksAndRemoveThemInView(t); }))
                .Concat(universalApprovalPackets.Select<List<UniversalApproval>, Action>(t => (() => { DeleteUniversalApprovalsAndRemoveThemInView(t); })))
                .ToList();
        }

        /// <summary>
        /// Only the service call happens here; the in-memory cleanup is done by
        /// DeleteNodeDeviceLink after the actions are dispatched.
        /// </summary>
        private void DeleteNodeDeviceLinksAndRemoveThemInView(List<NodeDeviceLink> links)
        {
            _nodeService.DeleteNodeDeviceLinks(links);
        }

        /// <summary>
        /// Only the service call, with the flag passed as true; grid cleanup again happens in
        /// DeleteNodeDeviceLink.
        /// </summary>
        private void DeleteUniversalApprovalsAndRemoveThemInView(List<UniversalApproval> universalApprovals)
        {
            _universalApprovalService.DeleteMultipleUniversalApprovals(universalApprovals, true);
        }


        /// <summary>
        /// For each device it picks the link to the current node, or null when there is none; more
        /// than one such link makes SingleOrDefault throw.
        /// </summary>
        private List<NodeDeviceLink> GetNodeDeviceLinkPackages(IEnumerable<ComposedDevice> devices)
        {
            return devices.Select(d => d.NodeDeviceLinks.SingleOrDefault(l => l.NodeId == _currentNode.Id.Value)).ToList();
        }

        /// <summary>
        /// Builds the callback handed to the clipboard or drag helper. It deletes on the server
        /// every original link that has an Id, removes that link from the matching clipboard
        /// device, and then refreshes the view if one is still attached. The node is cloned when
        /// the callback is built and only null-checked inside.
        /// </summary>
        private Action<object> GetCutOrMoveAction(DevicesClipboard dc)
        {
            var node = _currentNode.GetClone();

            return o =>
            {
                foreach (NodeDeviceLink link in dc.OriginalNodeDeviceLinks)
                {
                    if (node != null && link.Id != null)
                    {
                        _nodeService.DeleteNodeDeviceLink(link);
                        // Single needs exactly one clipboard device with the link's DeviceId, and
                        // Id.Value throws for a device without an id.
                        dc.ComposedDevices.Single(d => d.Id.Value == link.DeviceId).NodeDeviceLinks.Remove(link);
                    }
                }

                // The view may already be gone when the callback runs, hence the null-conditional
                // call.
                View?.RefreshDevices();
            };
        }

        private void DevicesClipboardContentChanged(object sender, EventArgs eventArgs)
        {
            EnableViewButtons();
        }

        /// <summary>
        /// Builds clipboard content from the selection. It holds cloned devices and device groups,
        /// cloned universal approvals without a reference id, and clones of the links to the
        /// current node. Returns null for an empty selection, which copy, cut and the callers treat
        /// as nothing to do.
        /// </summary>
        private DevicesAndUniversalApprovalsClipboard GetDevicesForClipboard()
        {
            if (View.SelectedDevices == null || View.SelectedDevices.Count == 0)
            {
                return null;
            }

            DevicesAndUniversalApprovalsClipboard devicesClipboard = new DevicesAndUniversalApprovalsClipboard();

            devicesClipboard.SourceNodeId = _currentNode.Id;
            devicesClipboard.SourceNodeType = _currentNode.NodeType;

            devicesClipboard.ComposedDevices = View.SelectedDevices
                                                   .Where(d => d.IsDeviceOrDeviceGroupItem())
                                                   .Select(d => d.GetClone())
                                                   .ToList();

            devicesClipboard.UniversalApprovals = View.SelectedDevices
                                                      .Where(d => d.KindOfDevice == KindOfDevice.UniversalApproval)
                                                      .OfType<UniversalApproval>()
                                                      .Where(d => !d.ReferenceUniversalApprovalId.HasValue)
                                                      .Select(d => d.GetClone())
                                                      .ToList();

            // Links are recorded only when every selected item has at least one link, otherwise
            // the property is null. Only device and device-group links whose NodeId equals the
            // current node are kept, so a cut removes just this node's links.
            devicesClipboard.OriginalNodeDeviceLinks =
                View.SelectedDevices.All(d => d.NodeDeviceLinks != null && d.NodeDeviceLinks.Count > 0)
                    ? View.SelectedDevices.Where(d => d.IsDeviceOrDeviceGroupItem())
                          .SelectMany(device => device.NodeDeviceLinks, (device, nodeDeviceLink) => new { device, nodeDeviceLink })
                          .Where(a => a.nodeDeviceLink.NodeId == _currentNode.Id)
                          .Select(a => a.nodeDeviceLink.GetClone())
                          .ToList()
                    : null;
            // The view is recorded as the drag source.
            devicesClipboard.DragSource = View;

            // Pasted approvals therefore carry no ApprovedInNodeId from the source node.
            devicesClipboard.UniversalApprovals.ForEach(u => { u.ApprovedInNodeId = null; });

            return devicesClipboard;
        }

        /// <summary>
        /// Applies a chapter filter: the full list is snapshotted once, then narrowed to the ids
        /// the query service reports for the chapter.
        /// </summary>
        private void ChapterSelected(Node chapter)
        {
            if (chapter.Id == null)
            {
                return;
            }

            if (_cachedDevices == null)
            {
                _cachedDevices = View.DeviceList.ToList();
            }

            _cachedNode = chapter;
            // The tooltip text is the chapter's name path in the user's data language.
            View.SetChapterFilterTooltip(_cachedNode.NodeNamePath[_applicationContextProvider.User.ConfigData.Custom.DataLanguage]);

            var deviceIds = _queryDevicesService.GetDeviceIdsForNode(chapter.Id.Value);

            // Universal approvals are always dropped by this filter, and Id.Value throws for
            // cached items without an id.
            var filteredList = _cachedDevices.Where(d => deviceIds.Contains(d.Id.Value) && d.IsDeviceOrDeviceGroupItem())
                                             .ToList();

            View.DeviceList = filteredList;
            View.CheckRibbonButtonChapterFilter();
        }

        /// <summary>
        /// Turns devices into new links of the node's link type and passes them on, together with
        /// the approvals that have no reference id. Throws for node types without a link type, so
        /// callers rely on AllowedToAdd or the Undefined checks first. Example: on an MflFolder
        /// node three devices become three ChapterLink links, and a universal approval among them
        /// stays in the device list without a link.
        /// </summary>
        private void AddNodeDeviceLinksForNode(List<ComposedDevice> devices, Node node,
            List<UniversalApproval> universalApprovals = null, bool addUniversalApprovalsAsIndependentDataset = false)
        {
            var uaWithoutReference = universalApprovals.EmptyListIfNull().Where(u => !u.ReferenceUniversalApprovalId.HasValue)
                                                        .ToList();

            var deviceType = GetNodeDeviceLinkTypeForNode(node);

            if (deviceType == NodeDeviceLinkType.Undefined)
            {
                throw new Exception("NodeDeviceLinkType can not be undefined");
            }

            var nodeDeviceLinks = devices.Where(d => d.IsDeviceOrDeviceGroupItem()).Select(device => new NodeDeviceLink
            {
                NodeId = node.Id.Value,
                DeviceId = device.Id.Value,
                LinkType = deviceType
            })
                                         .ToList();

            // The whole device list travels with the links so the save step can find devices that
            // are not yet in the grid.
            var devicesWithLinks = new ComposedDevicesWithNodeDeviceLinks
            {
                ComposedDevices = devices,
                NodeDeviceLinks = nodeDeviceLinks
            };

            AddApprovedDevicesToCurrentNode(devicesWithLinks, uaWithoutReference, addUniversalApprovalsAsIndependentDataset);
        }

        /// <summary>
        /// Content with universal approvals first asks how to add them; cancelling that question
        /// adds nothing at all, devices included.
        /// </summary>
        private void AddNodeDeviceLinksForNode(DevicesAndUniversalApprovalsClipboard clipboard, Node node)
        {
            if (clipboard.UniversalApprovals.EmptyListIfNull().Count > 0)
            {
                var addUniversalApprovalsAsIndependentDataset = AskIfUniversalApprovalsShouldBeAddedAsIndependentDatasets();

                if (!addUniversalApprovalsAsIndependentDataset.HasValue)
                {
                    return;
                }

                AddNodeDeviceLinksForNode(clipboard.ComposedDevices, node,
                    clipboard.UniversalApprovals, addUniversalApprovalsAsIndependentDataset.Value);
            }
            else
            {
                AddNodeDeviceLinksForNode(clipboard.ComposedDevices, node);
            }
        }

        /// <summary>
        /// Reads the answer from the parameter object right after Publish, so the shell must fill
        /// MessageShellResult before Publish returns. Yes maps to true, No to false, and any other
        /// result to null, which callers treat as cancel.
        /// </summary>
        private bool? AskIfUniversalApprovalsShouldBeAddedAsIndependentDatasets()
        {
            var shell = new CopyUniversalApprovalPreParameter
            {
                CallingForm = View.ParentFormOrSelf
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.CopyUniversalApprovalsPreShell,
                Parameter = shell
            });

            if (shell.MessageShellResult == MessageShellButton.No)
            {
                return false;
            }

            if (shell.MessageShellResult == MessageShellButton.Yes)
            {
                return true;
            }

            return null;
        }

        /// <summary>
        /// Discards universal approvals on pool nodes, then runs the save actions inline or through
        /// the progress shell. Example: 20 new links and 10 approvals make 30 and go to the
        /// progress shell; 20 and 5 run inline.
        /// </summary>
        private void AddApprovedDevicesToCurrentNode(ComposedDevicesWithNodeDeviceLinks devicesWithLinks,
                                                     IList<UniversalApproval> universalApprovals, bool addUniversalApprovalsAsIndependentDataset)
        {
            if (_currentNode.NodeType.IsPoolItem())
            {
                universalApprovals = new List<UniversalApproval>();
            }

            // Counted before building the actions, because BuildActionListToApproveDevices empties
            // the link list it is given.
            var totalActions = devicesWithLinks.NodeDeviceLinks.Count + universalApprovals.EmptyListIfNull().Count;
            var actions = BuildActionListToApproveDevices(devicesWithLinks);

            // A copy is passed, because the approval packetiser drains its argument.
            actions.AddRange(BuildActionListToApproveUniversalApprovals(universalApprovals.ToList(), addUniversalApprovalsAsIndependentDataset));

            if (totalActions <= 25)
            {
                foreach (var action in actions)
                {
                    action();
                }
            }
            else
            {
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.GenericProgressView,
                    Parameter = new GenericProgressParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        PacketSizePerAction = 25,
                        TotalNumberOfItems = totalActions,
                        ActionList = actions,
                        ViewCaption = View.GetSaveDevicesFormCaption(),
                        ObjectTypeName = View.GetDevicesResourceName()
                    }
                });
            }
        }

        /// <summary>
        /// Clones the approvals into packets of 25 and returns one save action per packet; every
        /// action uses the same dataset choice.
        /// </summary>
        private IEnumerable<Action> BuildActionListToApproveUniversalApprovals(List<UniversalApproval> universalApprovals,
            bool addUniversalApprovalsAsIndependentDataset)
        {
            var uaPackets = new List<List<UniversalApproval>>();

            while (universalApprovals.Count > 0)
            {
                uaPackets.Add(universalApprovals.Take(25)
                                                .Select(u => u.GetClone())
                                                .ToList());
                universalApprovals.RemoveRange(0, universalApprovals.Count >= 25 ? 25 : universalApprovals.Count);
            }

            return uaPackets.Select<List<UniversalApproval>, Action>(t => (() => { SaveUniversalApprovalPackageAndAddThemToView(t, addUniversalApprovalsAsIndependentDataset); }))
                .ToList();
        }

        /// <summary>
        /// Drains the links in blocks of 25, with every block sharing the full device list so each
        /// link can find its device. Example: 60 links give blocks of 25, 25 and 10.
        /// </summary>
        private List<Action> BuildActionListToApproveDevices(ComposedDevicesWithNodeDeviceLinks devicesWithNodeDeviceLinks)
        {
            var packages = new List<ComposedDevicesWithNodeDeviceLinks>();

            while (devicesWithNodeDeviceLinks.NodeDeviceLinks.Count > 0)
            {
                var package = new ComposedDevicesWithNodeDeviceLinks()
                {
                    NodeDeviceLinks = devicesWithNodeDeviceLinks.NodeDeviceLinks.Take(25).ToList(),
                    ComposedDevices = devicesWithNodeDeviceLinks.ComposedDevices
                };

                packages.Add(package);
                devicesWithNodeDeviceLinks.NodeDeviceLinks.RemoveRange(0,
                        devicesWithNodeDeviceLinks.NodeDeviceLinks.Count >= 25 ? 25 : devicesWithNodeDeviceLinks.NodeDeviceLinks.Count);
            }

            return packages.Select<ComposedDevicesWithNodeDeviceLinks, Action>(t => (() => { SaveNodeDeviceLinksPackageAndAddThemToView(t); })).ToList();
        }

        /// <summary>
        /// Saves one block of links and replaces the block with what the service returns, then
        /// attaches each saved link to its device. Devices already in the grid get the link unless
        /// an equal one exists; devices known only from the package get a list holding just this
        /// link and are added to the grid.
        /// </summary>
        private void SaveNodeDeviceLinksPackageAndAddThemToView(ComposedDevicesWithNodeDeviceLinks devicesWithLinks)
        {
            devicesWithLinks.NodeDeviceLinks = _nodeService.AddApprovedDeviceByNodeId(devicesWithLinks.NodeDeviceLinks);

            var devicesToAdd = new List<ComposedDevice>();

            foreach (var link in devicesWithLinks.NodeDeviceLinks)
            {
                // Devices are matched by id; only the first grid entry with that id is updated.
                var device = View.DeviceList.FirstOrDefault(composedDevice => composedDevice.Id == link.DeviceId);

                if (device == null) // device was from the clipboard and is not in the current device list
                {
                    ComposedDevice composedDevice = devicesWithLinks.ComposedDevices.SingleOrDefault(composedDevice1 => composedDevice1.Id == link.DeviceId);

                    if (composedDevice != null)
                    {
                        // The link is looked up by device id and current node id in the saved
                        // block.
                        composedDevice.NodeDeviceLinks = new List<NodeDeviceLink>
                        {
                            devicesWithLinks.NodeDeviceLinks.SingleOrDefault(l => l.DeviceId == composedDevice.Id && l.NodeId == _currentNode.Id)
                        };

                        devicesToAdd.Add(composedDevice);
                    }
                }
                else //// device is in current device list
                {
                    // A grid device without a list gets a new one; a link with the same DeviceId
                    // and NodeId already on the device is skipped.
                    if (device.NodeDeviceLinks == null)
                    {
                        device.NodeDeviceLinks = new List<NodeDeviceLink>();
                    }
                    else if (device.NodeDeviceLinks.Any(ndl => ndl.DeviceId == link.DeviceId && ndl.NodeId == link.NodeId))
                    {
                        ////Is already in Nodedevicelink
                        continue;
                    }

                    device.NodeDeviceLinks.Add(link);
                }
            }
            // Grid additions and the refresh go through InvokeThreadSafe, while links on devices
            // already in the grid were changed directly above.
            _applicationLifetimeContext.InvokeThreadSafe(() =>
            {
                devicesToAdd.ForEach(View.DeviceList.Add);
                View.RefreshDevicesGrid();
            });
        }

        /// <summary>
        /// true creates reference approvals from the copied ones for the current node, and false
        /// creates target approvals. Either result is appended to the grid through
        /// InvokeThreadSafe.
        /// </summary>
        private void SaveUniversalApprovalPackageAndAddThemToView(List<UniversalApproval> universalApprovals,
                                                                    bool addUniversalApprovalsAsIndependentDataset)
        {
            var approvals = addUniversalApprovalsAsIndependentDataset
                                      ? (IList<UniversalApproval>)_universalApprovalService.CreateReferenceUniversalApprovalByReferenceUniversalApproval(universalApprovals, _currentNode)
                                      : _universalApprovalService.CreateTargetUniversalApprovalsByReferenceUniversalApprovals(universalApprovals, _currentNode);

            _applicationLifetimeContext.InvokeThreadSafe(() =>
            {
                approvals.ForEach(View.DeviceList.Add);
                View.RefreshDevicesGrid();
            });
        }

        /// <summary>
        /// Dynamic link columns come from _nodesForApprovedColumns only for Mfl items and for
        /// manufacturer items below ManufacturerRoot. Every other node type gets an empty column
        /// set with the flag false.
        /// </summary>
        private void CalcDynamicNodeDeviceLinkColumns()
        {
            var language = _applicationContextProvider.User.ConfigData.Custom.DataLanguage;

            if (_currentNode.NodeType.IsMflItem() || (_currentNode.NodeType.IsManufacturerItem() && _currentNode.NodeType != NodeType.ManufacturerRoot))
            {
                View.GenerateDynamicNodeDeviceLinkColumnsByNodes(_nodesForApprovedColumns, language, true);
            }
            else
            {
                View.GenerateDynamicNodeDeviceLinkColumnsByNodes(new List<Node>(), language, false);
            }
        }

        /// <summary>
        /// Deletes the device's link to the node on the server and locally. The device leaves the
        /// grid once it has no links left, unless all devices are being shown.
        /// </summary>
        private void DeleteNodeDeviceLinkForNode(ComposedDevice device, Node node)
        {
            if (device == null || node == null)
            {
                return;
            }

            // Single throws when the device has no link or more than one link to the node;
            // UpdateNodeDeviceLink calls here only after finding at least one.
            var link = device.NodeDeviceLinks.Single(ndl => ndl.NodeId == node.Id);

            if (link == null)
            {
                return;
            }

            _nodeService.DeleteNodeDeviceLink(link);
            device.NodeDeviceLinks.Remove(link);

            if (device.NodeDeviceLinks.Count == 0 && !View.AreAllDevicesShown)
            {
                View.DeviceList.Remove(device);
            }
        }

        /// <summary>
        /// Handler for the device picker; it throws when no saved node is current, because the new
        /// links need a node id.
        /// </summary>
        private void DevicesSelectedForAddingDeviceToNode(List<ComposedDevice> devices)
        {
            if (_currentNode?.Id == null)
            {
                throw new ArgumentNullException();
            }

            AddNodeDeviceLinksForNode(devices, _currentNode);
        }

        /// <summary>
        /// Only recomputes the buttons; the flag itself is read back through EditMode.
        /// </summary>
        private void EditModusChanged(bool value)
        {
            EnableViewButtons();
        }

        /// <summary>
        /// Builds the show-all list by keeping the current devices and device groups, which carry
        /// their node links, and adding every database device whose id is not yet present.
        /// Universal approvals drop out of the grid. Ids are keyed with GetValueOrDefault, so a
        /// second id-less item in the current list makes ToDictionary throw.
        /// </summary>
        private void LoadAllDevicesAndAddToExistingDeviceList()
        {
            var allDevicesFromTheDatabase = _queryDevicesService.GetAllDevices();

            //// Get the not temporary or union approval devices from the current device list and map them in a dictionary as Id => device
            var currentDeviceListWithoutTemporaryDevicesAndUnionApprovals = View
                .DeviceList
                .Where(d => d.IsDeviceOrDeviceGroupItem()).ToDictionary(device => device.Id.GetValueOrDefault(), composedDevice => composedDevice);

            foreach (var device in allDevicesFromTheDatabase)
            {
                if (!currentDeviceListWithoutTemporaryDevicesAndUnionApprovals.ContainsKey(device.Id.GetValueOrDefault()))
                {
                    currentDeviceListWithoutTemporaryDevicesAndUnionApprovals.Add(device.Id.GetValueOrDefault(), device);
                }
            }

            // Dictionary values replace the grid, so the resulting row order is not guaranteed to
            // follow either source list.
            View.DeviceList = currentDeviceListWithoutTemporaryDevicesAndUnionApprovals.Values.ToList();
            View.CheckRibbonButtonShowAllDevices(true);
        }

        /// <summary>
        /// Switches the presenter to a new node: it clears the chapter filter, configures help,
        /// layout and buttons by node category, loads the node's devices and recomputes all button
        /// states.
        /// </summary>
        private void SelectedNodeChanged(Node node)
        {
            _currentNode = node;

            _cachedNode = null;
            _cachedDevices = null;

            View.ResetChapterFilterButton();
            View.SetChapterFilterTooltip(string.Empty);

            // A null node or a node without an id clears the filter but leaves the grid and
            // buttons as they were.
            if (node?.Id == null)
                return;

            // The first matching category wins; a type in none of these categories keeps the
            // previous help topic, layout and filter buttons.
            if (_currentNode.NodeType.IsMflItem())
            {
                View.SetHelpTopic("_mfl");
                View.UpdateGridLayout("_mfl");
                View.ShowAddUniversalApprovalButton(true);
                View.SetFilterButtonsToMflOrProjectStyle();
            }
            else if (_currentNode.NodeType.IsPoolItem())
            {
                View.SetHelpTopic("_chapter");
                View.UpdateGridLayout("_chapter");
                View.ShowAddUniversalApprovalButton(false);
                View.SetFilterButtonsToChapterStyle();
            }
            else if (_currentNode.NodeType.IsProjectItem())
            {
                View.SetHelpTopic("_project");
                View.UpdateGridLayout("_project");
                View.ShowAddUniversalApprovalButton(true);
                View.SetFilterButtonsToMflOrProjectStyle();
            }
            else if (_currentNode.NodeType.IsManufacturerItem())
            {
                View.SetHelpTopic("_mfl");
                View.UpdateGridLayout("_mfl");
                View.ShowAddUniversalApprovalButton(true);
                View.SetFilterButtonsToMflOrProjectStyle();
            }

            View.AddButtonChangeTextByNodeType(_currentNode.NodeType);
            View.SetDynamicApprovedColumns(_currentNode.NodeType.IsProjectItem());

            // Fills _nodesForApprovedColumns, which CalcDynamicNodeDeviceLinkColumns reads two
            // steps later, so the load must come first.
            var devices = _queryDevicesService.GetDevicesForNode(node.Id.Value, out _nodesForApprovedColumns);

            // Only universal approvals get the missing languages of Denomination and Description
            // filled.
            devices.Where(d => d.KindOfDevice == KindOfDevice.UniversalApproval)
                .ForEach(x => MakeDataLanguageFallback(x));

            CalcDynamicNodeDeviceLinkColumns();
            View.DeviceList = devices;
            View.CheckRibbonButtonShowAllDevices(false);

            EnableViewButtons();
        }

        /// <summary>
        /// Fills the unset languages of both multilanguage texts from the application's language
        /// list.
        /// </summary>
        private void MakeDataLanguageFallback(ComposedDevice x)
        {
            x.Denomination.FillAllNotSetLanguagesOfTheMultiLanguageString(_applicationContextProvider.Languages);
            x.Description.FillAllNotSetLanguagesOfTheMultiLanguageString(_applicationContextProvider.Languages);
        }

        private void NavigateToDeviceById(int deviceId)
        {
            View.MoveToDeviceByDeviceId(deviceId);
        }

        /// <summary>
        /// Forces edit mode off first when the node grants neither add nor delete permission, so
        /// every later setter reads the corrected EditMode. Runs on node change, row change,
        /// edit-mode change and clipboard change.
        /// </summary>
        private void EnableViewButtons()
        {
            ChangeEditMode(EditMode && OneEditPermissionExists());
            SetCopyDevicesButton();
            SetCutDevicesButton();
            SetPasteDevicesButton();
            CheckRibbonButtonEditMode();
            SetRibbonButtonEditMode();
            SetRibbonButtonHistoryEnable();
            SetDeleteButton();
            SetAddButton();
            SetEditingOfDynamicNodeDeviceLinkColumns();
            SetChapterFilterButtons();
            SetAddUniversalApprovalButton();
        }

        private void SetAddUniversalApprovalButton()
        {
            // Offered only in edit mode on nodes that are not pool items and whose type has a link
            // type.
            View.SetAddUniversalApprovalButton(EditMode && !_currentNode.NodeType.IsPoolItem() &&
                                               GetNodeDeviceLinkTypeForNode(_currentNode) != NodeDeviceLinkType.Undefined);
        }

        private void SetCopyDevicesButton()
        {
            // Copy needs a non-empty selection without reference approvals, which
            // GetDevicesForClipboard would leave out of the clipboard.
            View.SetCopyDevicesButton(View.SelectedDevices.Count > 0 && NoReferenceUniversalApprovalIsSelected());
        }

        private void SetCutDevicesButton()
        {
            // Cut applies only to pool nodes in edit mode where the selection may be deleted, the
            // same node rule StartDragDropAction uses for moves.
            View.SetCutDevicesButton(EditMode && AllowedToDelete && _currentNode.NodeType.IsPoolItem()
                && View.SelectedDevices.Count > 0 && NoReferenceUniversalApprovalIsSelected());
        }

        /// <summary>
        /// True also when no approval is selected; Cast throws for an item marked UniversalApproval
        /// that is not a UniversalApproval object.
        /// </summary>
        private bool NoReferenceUniversalApprovalIsSelected()
        {
            return View.SelectedDevices.Where(d => d.KindOfDevice == KindOfDevice.UniversalApproval)
                .Cast<UniversalApproval>()
                .All(d => !d.ReferenceUniversalApprovalId.HasValue);
        }

        private void SetPasteDevicesButton()
        {
            // The cast runs only after Has<DevicesClipboard> succeeds, thanks to the short-circuit
            // &&, and the content is judged as a clipboard paste.
            View.SetPasteDevicesButton(EditMode && _devicesClipboard.Has<DevicesClipboard>() &&
                DevicesCanBePastedInGivenNode((DevicesClipboard) _devicesClipboard.ClipboardContent, true) &&
                GetNodeDeviceLinkTypeForNode(_currentNode) != NodeDeviceLinkType.Undefined);
        }

        private void CheckRibbonButtonEditMode()
        {
            View.CheckRibbonButtonEditMode(EditMode && OneEditPermissionExists());
        }

        private void SetRibbonButtonEditMode()
        {
            View.EnableRibbonButtonEditMode(OneEditPermissionExists());
        }

        /// <summary>
        /// The node-level history button needs a node whose type has a link type. The
        /// selection-level button also needs a non-empty selection where every item is FromUpper or
        /// FromUpperAndDirect, that is, linked directly to the current node. Example: one selected
        /// device linked only to another node gives FromLower and disables it.
        /// </summary>
        private void SetRibbonButtonHistoryEnable()
        {
            var showHistoryButtonEnable = (_currentNode != null) && GetNodeDeviceLinkTypeForNode(_currentNode) != NodeDeviceLinkType.Undefined;

            View.ShowHistoryButtonEnable(showHistoryButtonEnable);

            if (showHistoryButtonEnable)
            {
                if (View.SelectedDevices == null || View.SelectedDevices.Count == 0 ||
                    View.SelectedDevices.Select(selectedDevice => GetLevelIndicator(selectedDevice)).Any(li => li != LevelIndicator.FromUpper && li != LevelIndicator.FromUpper && li != LevelIndicator.FromUpperAndDirect && li != LevelIndicator.FromUpperAndDirect))
                {
                    showHistoryButtonEnable = false;
                }
            }

            View.ShowHistoryForSelectedDevicesButtonEnable(showHistoryButtonEnable);
        }

        private void SetDeleteButton()
        {
            // Delete needs edit mode on top of the selection rules in AllowedToDelete.
            View.DeleteButtonEnable(AllowedToDelete && EditMode);
        }

        private void SetAddButton()
        {
            View.AddButtonEnable(AllowedToAdd && EditMode && GetNodeDeviceLinkTypeForNode(_currentNode) != NodeDeviceLinkType.Undefined);
        }

        private void SetEditingOfDynamicNodeDeviceLinkColumns()
        {
            // The dynamic link columns are editable under the same condition that checks the
            // edit-mode ribbon button.
            View.EnableEditingOfDynamicNodeDeviceLinkColumns(EditMode && OneEditPermissionExists());
        }

        private void SetChapterFilterButtons()
        {
            // Chapter filtering is offered only on Mfl and project nodes.
            View.EnableChapterFilterButtons(_currentNode != null && (_currentNode.NodeType.IsMflItem() || _currentNode.NodeType.IsProjectItem()));
        }

        private bool OneEditPermissionExists()
        {
            // Either add or delete permission on the current node counts as edit permission;
            // without a node there is none.
            return _currentNode != null && (_currentNode.HasPermission(NodePermissionFunction.DeleteNodeDeviceLink) ||
                    _currentNode.HasPermission(NodePermissionFunction.AddNodeDeviceLink));
        }
        #endregion

        /// <summary>
        /// Pairs a block of new links with the full device list they came from.
        /// AddNodeDeviceLinksForNode creates it, and the save step looks devices up in it by id.
        /// </summary>
        private class ComposedDevicesWithNodeDeviceLinks
        {
            #region Properties

            public List<ComposedDevice> ComposedDevices { get; set; }

            public List<NodeDeviceLink> NodeDeviceLinks { get; set; }

            #endregion
        }
    }
}
