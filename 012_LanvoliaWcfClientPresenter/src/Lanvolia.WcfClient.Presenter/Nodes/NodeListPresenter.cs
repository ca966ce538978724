/*
 * Drives the structure tree for the current OEM. OnViewLoaded subscribes to three session events
 * and to clipboard changes, loads the user's favourite node ids and then the nodes; OnViewCleanup
 * removes exactly those subscriptions. LoadNodes is the one path that fills the grid, applying the
 * optional root node type filter and the favourites filter, and adding, deleting, pasting,
 * importing and a completed cut all end by calling it. _currentNode, set by CurrentNodeChanged, is
 * the target of most commands, and EnableViewButtons recomputes each button from it, edit mode,
 * node and global permissions, the clipboard and the favourites. Other windows are opened by
 * publishing CreateShellEvent requests with a parameter object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lanvolia.Common;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Logbooks;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Navigation;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interaction;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Logbooks;
using Lanvolia.WcfClient.Common.Parameters.Routes;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;
using Lanvolia.WcfClient.Presenter.Properties;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Nodes
{
    /// <summary>
    /// The structure tree of the current OEM: browse, add, rename by type, copy, cut, paste and delete nodes,
    /// favourites, imports and exports, and the tasks, logbook and details of the selected node.
    /// </summary>
    public class NodeListPresenter : SessionPresenter<INodeListView>, INodeListPresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly INodeService _nodeService;
        private readonly IUserService _userService;
        private readonly IPermissionService _permissionService;
        private readonly IUserSettings _userSettings;
        private readonly IClipboard _clipboard;
        private Node _currentNode;
        /// <summary>
        /// Null means no root type filter. SetRootNodeFilter maps NodeType.Undefined to null and
        /// any other type to a one-element array.
        /// </summary>
        private NodeType[] _rootNodeFilter;
        private bool _favoritesFilterEnabled;
        /// <summary>
        /// Ids of the user's favourite nodes. The list is replaced in OnViewLoaded and otherwise
        /// changed in place by the favourites commands and by DeleteNode. The same instance is
        /// returned by FavoriteNodes and published in FavoriteNodesUpdatedEvent.
        /// </summary>
        private List<int> _favoriteNodes = new List<int>();

        public NodeListPresenter(
            IApplicationContextProvider applicationContextProvider,
            IShowMessage showMessage,
            IEventAggregator eventAggregator,
            INodeService nodeService,
            IUserService userService,
            IPermissionService permissionService,
            IUserSettings userSettings,
            IClipboard clipboard)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
            _nodeService = nodeService;
            _userService = userService;
            _permissionService = permissionService;
            _userSettings = userSettings;
            _clipboard = clipboard;
        }

        #region Properties

        public string CurrentLanguageKey
        {
            get { return GetCurrentDataLanguage(); }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers see later additions and removals.
        /// </summary>
        public List<int> FavoriteNodes
        {
            get { return _favoriteNodes; }
        }

        #endregion

        #region Presenter events

        public override void OnViewLoaded()
        {
            // Each subscription here has a matching unsubscription in OnViewCleanup; one added
            // here without its counterpart would outlive the view.
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModeChanged);
            SessionEventAggregator.GetEvent<NavigateToNodeEvent>().Subscribe(NavigateToNode);
            SessionEventAggregator.GetEvent<NodeSavedEvent>().Subscribe(NodeSaved);
            _clipboard.ClipboardContentChanged += ClipboardContentChanged;

            // Favourites are loaded before LoadNodes and EnableViewButtons because both read the
            // list. Favourite nodes without an Id are dropped.
            _favoriteNodes = _userService.GetFavoriteNodesForCurrentUser().Where(n => n.Id.HasValue).Select(n => n.Id.Value).ToList();
            LoadNodes();
            View.CheckRibbonButtonEditMode(EditMode);
            EnableViewButtons();
            base.OnViewLoaded();
        }

        public override void OnViewCleanup()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModeChanged);
            SessionEventAggregator.GetEvent<NavigateToNodeEvent>().Unsubscribe(NavigateToNode);
            SessionEventAggregator.GetEvent<NodeSavedEvent>().Unsubscribe(NodeSaved);
            _clipboard.ClipboardContentChanged -= ClipboardContentChanged;
            base.OnViewCleanup();
        }

        #endregion

        #region Methods

        public void AddNode(Node parentNode, NodeType newNodeType, string newNodeName)
        {
            // Nothing is saved unless the parent is a stored node, the name is not blank and the
            // parent accepts the new type as a child.
            if (parentNode == null || !parentNode.Id.HasValue || string.IsNullOrWhiteSpace(newNodeName) || !parentNode.IsChildTypeAllowed(newNodeType))
            {
                return;
            }

            var node = new Node
            {
                ParentId = parentNode.Id,
                NodeType = newNodeType,
                NodeName = new MultilanguageString(newNodeName, CurrentLanguageKey)
            };
            _nodeService.SaveNode(node);
            SessionEventAggregator.GetEvent<NodeSavedEvent>().Publish(node);
            // The grid is reloaded before navigating so the new node is in it. Navigation happens
            // only when the node carries an Id after saving.
            LoadNodes();
            if (node.Id.HasValue)
            {
                View.NavigateToNodeById(node.Id.Value);
            }
        }

        public void BqfExport()
        {
            if (_currentNode == null || !_currentNode.Id.HasValue)
            {
                return;
            }

            var fileName = View.ShowSaveAsDialogForBQFExport();
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            try
            {
                // Only an IOException is shown to the user as a save error.
                File.WriteAllBytes(fileName, _nodeService.GetBqfExportForNode(_currentNode.Id.Value));
            }
            catch (IOException exception)
            {
                View.ShowErrorMessageCouldNotSaveFile(exception.Message);
            }
        }

        public void ButtonTaskRequestDeviceApprovalMfl()
        {
            // The approval task receives the selected nodes, zero or one of them, and an empty
            // device list.
            CreateShell(ShellCreatorNames.TaskRequestDeviceAprovalForMfl, new TaskRequestDeviceApprovalParameter { CallingForm = View.ParentFormOrSelf, Nodes = SelectedNodes(), Devices = new List<Device>() });
        }

        public void ButtonTaskRequestDeviceApprovalProject()
        {
            CreateShell(ShellCreatorNames.TaskRequestDeviceAprovalForProject, new TaskRequestDeviceApprovalParameter { CallingForm = View.ParentFormOrSelf, Nodes = SelectedNodes(), Devices = new List<Device>() });
        }

        public void ButtonTaskRequestNewDevice()
        {
            CreateShell(ShellCreatorNames.TaskRequestNewDevice, new TaskRequestNewDeviceParameter { CallingForm = View.ParentFormOrSelf, Node = _currentNode });
        }

        public void ButtonTaskRequestPermissionsClicked()
        {
            CreateShell(ShellCreatorNames.TaskRequestPermissions, new TaskRequestPermissionsParameter { CallingForm = View.ParentFormOrSelf, Node = _currentNode });
        }

        public void ChangeEditMode(bool value)
        {
            SetEditModeAndSendEditModeChangedEvent(value);
            EnableViewButtons();
        }

        public void ChangeNodeTypeNode(NodeType newNodeType)
        {
            // Choosing the current type again is a no-op. Otherwise the node is changed in place,
            // saved and announced to the session.
            if (_currentNode == null || _currentNode.NodeType == newNodeType)
            {
                return;
            }

            _currentNode.NodeType = newNodeType;
            _nodeService.SaveNode(_currentNode);
            SessionEventAggregator.GetEvent<NodeSavedEvent>().Publish(_currentNode);
            View.RefreshGrid();
            EnableViewButtons();
        }

        public void ClipboardCopy()
        {
            if (_currentNode != null)
            {
                _clipboard.Copy(_currentNode);
            }
        }

        public void ClipboardCut()
        {
            if (_currentNode != null)
            {
                // The cut registers a callback that reloads the nodes; the second callback is
                // null.
                _clipboard.Cut(_currentNode, o => LoadNodes(), null);
            }
        }

        public void ClipboardPaste()
        {
            Paste(false);
        }

        public void PasteWithData()
        {
            Paste(true);
        }

        public void CurrentNodeChanged(Node newNode)
        {
            _currentNode = newNode;
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Publish(newNode);
            // Runs for a null node as well; only the help topic needs a node.
            SetContextualElement(newNode);
            if (newNode != null)
            {
                View.SetHelpTopic(newNode.NodeType.ToString());
            }

            EnableViewButtons();
        }

        /// <summary>
        /// Returns true only when the node was actually deleted. The first attempt is a plain
        /// delete. A "still in use but deletable" exception shows the usage list and, after
        /// confirmation, forces the delete; a "cannot be deleted" exception shows a message and
        /// returns false.
        /// </summary>
        public bool DeleteNode(Node node)
        {
            if (node == null || !View.AskIfNodeShouldReallyBeDeleted(node))
            {
                return false;
            }

            try
            {
                _nodeService.DeleteNode(node);
            }
            catch (NodeIsStillInUseButCanBeDeletedException exception)
            {
                if (!View.AskIfNodeShouldReallyBeDeletedAlthoughItIsStillInUse(DescribeUsage(exception.NodeUsage), node.NodeName))
                {
                    return false;
                }

                _nodeService.EnforceDeleteNode(node);
            }
            catch (NodeIsStillInUseAndCannotBeDeletedException exception)
            {
                // Distinguishes a node used in in-process tasks from other blocking usages. A null
                // usage takes the second message.
                if (exception.NodeUsage != null && exception.NodeUsage.UsedInAnyInProcessTask)
                {
                    View.ShowNodeIsStillInUseInOpenTasksAndCannotBeDeletedMessage();
                }
                else
                {
                    View.ShowErrorCouldNotDeleteNodeBecauseItIsUsedInActiveTasks();
                }

                return false;
            }

            if (node.Id.HasValue)
            {
                // The id is removed from the in-memory favourites list.
                _favoriteNodes.Remove(node.Id.Value);
            }

            // The selection is cleared because the node is gone, and the buttons are then
            // recomputed without a node.
            _currentNode = null;
            LoadNodes();
            EnableViewButtons();
            return true;
        }

        public void SetRootNodeFilter(NodeType nodeType)
        {
            _rootNodeFilter = nodeType == NodeType.Undefined ? null : new[] { nodeType };
            LoadNodes();
        }

        public void ShowLogbook()
        {
            CreateShell(ShellCreatorNames.LogbookShell, new LogbookParameter { CallingForm = View.ParentFormOrSelf, IsNode = true, NodeOrDeviceItem = _currentNode });
        }

        public void ShowNodeManager(Node node)
        {
            if (node == null || !node.Id.HasValue)
            {
                return;
            }

            // Asks for the managers of the node. When none are found, a message box is shown
            // instead of the user detail shell.
            List<User> users = _permissionService.GetNodeManager(node.Id.Value);
            if (users == null || users.Count == 0)
            {
                View.ShowMsgBox(StringResources.LID_NoResponsiblePersonDefinedForThisNodeOrAbove, StringResources.LID_StructureNodeResponsiblePersons);
                return;
            }

            CreateShell(ShellCreatorNames.UserDetail, new PersonWithContactDataParameter
            {
                CallingForm = View.ParentFormOrSelf,
                ListOfUser = users,
                Caption = StringResources.LID_StructureNodeResponsiblePersons,
                ItemForStatusBar = node,
                EditMode = false,
                AllowSwitchEditMode = true
            });
        }

        public void ShowNodeDetailShell()
        {
            if (_currentNode == null)
            {
                return;
            }

            CreateShell(ShellCreatorNames.NodeDetail, new NodeDetailParameter { CallingForm = View.ParentFormOrSelf, Node = _currentNode, NodeId = _currentNode.Id, EditMode = EditMode });
        }

        /// <summary>
        /// hasNode requires an Id, so for a null or unsaved node only the edit mode toggle and the
        /// favourites group stay enabled. Node permissions are checked for node commands, and
        /// global user permissions for the task requests.
        /// </summary>
        public void EnableViewButtons()
        {
            var node = _currentNode;
            var editMode = EditMode;
            var user = _applicationContextProvider.User;
            var hasNode = node != null && node.Id.HasValue;

            View.EnableRibbonButtonEditMode(true);
            // Adding needs edit mode, the AddNode permission and at least one allowed child type
            // for this node's type.
            View.EnableAddNodeButton(editMode && hasNode && node.HasPermission(NodePermissionFunction.AddNode) && Node.AllowedChildNodeTypes(node.NodeType).Any());
            if (hasNode)
            {
                View.ChangeAllowedChildNodeTypesVisibility(Node.AllowedChildNodeTypes(node.NodeType));
            }

            View.EnableCopyButton(hasNode && !node.NodeType.IsRootOrOemItem());
            View.EnableCutButton(editMode && hasNode && !node.NodeType.IsRootOrOemItem() && node.HasPermission(NodePermissionFunction.DeleteNode));
            // Pasting requires a Node on the clipboard whose type the current node accepts as a
            // child, plus edit mode and the AddNode permission.
            var canPaste = editMode && hasNode && _clipboard.Has<Node>() && node.HasPermission(NodePermissionFunction.AddNode)
                           && node.IsChildTypeAllowed(((Node)_clipboard.ClipboardContent).NodeType);
            View.EnablePasteButton(canPaste);
            // Paste with data is offered only for a copy; for a cut, Paste moves the node
            // regardless.
            View.EnableBtnPasteWithData(canPaste && !_clipboard.IsClipboardActionCut);
            View.EnableDeleteNodeButton(editMode && hasNode && !node.NodeType.IsRootOrOemItem() && node.HasPermission(NodePermissionFunction.DeleteNode));
            View.EnableRibbonButtonChangeNodeType(editMode && hasNode && node.HasPermission(NodePermissionFunction.UpdateNode));
            View.VisibleRibbonButtonChangeNodeType(hasNode && node.NodeType.IsProjectItem());
            View.EnableBqfButton(hasNode && node.HasPermission(NodePermissionFunction.ExportRtfForBqf));
            View.BqfBtnVisible(hasNode && node.HasPermission(NodePermissionFunction.ExportRtfForBqf));
            View.EnableShowLogbookButton(hasNode);
            View.EnableAddLogbookEntriesButton(editMode && hasNode && node.HasPermission(NodePermissionFunction.CreateNodeLogBook));
            View.EnableShowPersonButton(hasNode);
            View.EnableNodeDetailButton(hasNode);
            View.EnableTaskMflApprovalButton(hasNode && node.NodeType.IsMflItem() && user.HasPermission(GlobalPermissionFunction.AddDeviceToMflTask));
            View.EnableTaskProjectApprovalButton(hasNode && node.NodeType.IsProjectItem() && user.HasPermission(GlobalPermissionFunction.AddDeviceToProjectTask));
            View.EnableTaskRequestNewDeviceButton(hasNode && node.AllowAddRequestNewDevices && user.HasPermission(GlobalPermissionFunction.RequestDeviceTask));
            View.EnableTaskRequestPermissionsButton(hasNode && user.HasPermission(GlobalPermissionFunction.RequestNodePermissionTask));
            View.EnableMflNavigationControls(hasNode && node.NodeType.IsMflItem());
            View.EnableFavoritesButtonGroup(true);
            // hasNode is checked first, so node.Id.Value is read only when an Id exists.
            View.EnableAddToFavoritesButton(hasNode && !_favoriteNodes.Contains(node.Id.Value));
            View.EnableDeleteFromFavoritesButton(hasNode && _favoriteNodes.Contains(node.Id.Value));
            View.EnableRibbonButtonOpenNodeInNewWindow(hasNode);
            View.EnableImportStructureNodesButton(editMode && hasNode && node.HasPermission(NodePermissionFunction.AddNode));
        }

        public string GetLastOpenFileDialogPath()
        {
            return _userSettings.LastFileDialogPath;
        }

        public void SetLastOpenFileDialogPath(string directoryName)
        {
            // The path is persisted immediately on each change.
            _userSettings.LastFileDialogPath = directoryName;
            _userSettings.Save();
        }

        public void ShowMflNavigationShell()
        {
            CreateShell(ShellCreatorNames.MflNavigationShell, new NodeNavigationParameter { CallingForm = View.ParentFormOrSelf, Node = _currentNode });
        }

        public void ShowFavorites()
        {
            CreateShell(ShellCreatorNames.FavoriteNodes, new FavoriteNodesParameter { CallingForm = View.ParentFormOrSelf });
        }

        public void AddNodeToFavorites()
        {
            // Duplicates are rejected, so each id appears once in the list.
            if (_currentNode == null || !_currentNode.Id.HasValue || _favoriteNodes.Contains(_currentNode.Id.Value))
            {
                return;
            }

            _favoriteNodes.Add(_currentNode.Id.Value);
            SaveFavorites();
        }

        public void DeleteNodeFromFavorites()
        {
            // Remove returns false when the id was not a favourite, and in that case nothing is
            // saved or published.
            if (_currentNode == null || !_currentNode.Id.HasValue || !_favoriteNodes.Remove(_currentNode.Id.Value))
            {
                return;
            }

            SaveFavorites();
        }

        public void EnableFavoritesFilter(bool enable)
        {
            _favoritesFilterEnabled = enable;
            View.EnableFavoritesFilter(enable);
            // The grid is reloaded so the favourites filter takes effect at once.
            LoadNodes();
        }

        public void OpenNodeInNewWindow()
        {
            if (_currentNode == null || !_currentNode.Id.HasValue)
            {
                return;
            }

            // Opens another main shell for the same OEM, routed to the current node.
            CreateShell(ShellCreatorNames.MainShell, new MainShellParameter
            {
                CallingForm = View.ParentFormOrSelf,
                OemId = CurrentOemId,
                RouteToView = new RouteToNodes { NavigateToId = _currentNode.Id }
            });
        }

        public void AddLogbookEntryForNode()
        {
            if (_currentNode == null)
            {
                return;
            }

            CreateShell(ShellCreatorNames.LogbookEntry, new LogbookEntryParameter
            {
                CallingForm = View.ParentFormOrSelf,
                EditMode = true,
                AllowSwitchEditMode = false,
                LogbookEntry = new LogbookEntryWithNodeOrDevice { Node = _currentNode, KindOfLogbookEntry = KindOfLogbookEntry.NodeEntry },
                Result = new ResultParameter()
            });
        }

        public void DownloadNodeImportTemplate()
        {
            var fileName = View.ShowSaveAsDialogForNodesImport();
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            try
            {
                File.WriteAllBytes(fileName, _nodeService.DownloadNodesImportTemplate());
                // The directory is remembered only after a successful write.
                SetLastOpenFileDialogPath(Path.GetDirectoryName(fileName));
            }
            catch (IOException)
            {
                View.ShowErrorMessageFileAlreadyInUse();
            }
        }

        public void UploadNodeImportTemplate(string dialogSafeFileName, string safeFileName)
        {
            // The import target is the current node, so a stored node must be selected.
            if (_currentNode == null || !_currentNode.Id.HasValue || string.IsNullOrEmpty(dialogSafeFileName))
            {
                return;
            }

            byte[] fileData;
            try
            {
                fileData = File.ReadAllBytes(dialogSafeFileName);
                SetLastOpenFileDialogPath(Path.GetDirectoryName(dialogSafeFileName));
            }
            catch (IOException)
            {
                View.ShowErrorMessageFileAlreadyInUse();
                return;
            }

            // The template is imported under the current node. A template error is checked before
            // a node type error, and on either error the grid is not reloaded.
            var result = _nodeService.ImportNodes(safeFileName, fileData, _currentNode.Id.Value);
            if (result.InvalidNodesTemplate)
            {
                View.ShowMsgBox(View.GetInvalidNodesTemplateErrorMessage, string.Empty);
                return;
            }

            if (result.InvalidNodeTypesWereUsed)
            {
                View.ShowMsgBox(View.GetInvalidNodeTypesWereUsedErrorMessage, string.Empty);
                return;
            }

            LoadNodes();
            // Reports how many nodes were imported out of how many entries the file had.
            View.ShowNumberOfImportedEntriesMessage(result.ImportedNodes.Count, result.NumberOfImportEntries);
        }

        #endregion

        #region Private methods

        private void LoadNodes()
        {
            // Without a filter, a missing OEM id is passed as 0; with a filter, the nullable id is
            // passed unchanged.
            IEnumerable<Node> nodes = _rootNodeFilter == null
                ? _nodeService.LoadNodes(CurrentOemId ?? 0)
                : _nodeService.LoadNodes(CurrentOemId, _rootNodeFilter);
            if (_favoritesFilterEnabled)
            {
                // The favourites filter is deferred and runs once in ToList below. Nodes without
                // an Id are excluded.
                nodes = nodes.Where(n => n.Id.HasValue && _favoriteNodes.Contains(n.Id.Value));
            }

            View.Nodes = nodes.ToList();
            View.RefreshGrid();
        }

        private void Paste(bool withData)
        {
            if (_currentNode == null || !_currentNode.Id.HasValue || !_clipboard.Has<Node>())
            {
                return;
            }

            // The clipboard content is cast only after Has<Node>() has confirmed it is a Node.
            var source = (Node)_clipboard.ClipboardContent;
            if (!source.Id.HasValue || !_currentNode.IsChildTypeAllowed(source.NodeType))
            {
                return;
            }

            // A cut always moves the node. A copy duplicates it, with its device links when
            // withData is true and without them otherwise.
            if (_clipboard.IsClipboardActionCut)
            {
                _nodeService.MoveNode(source.Id.Value, _currentNode.Id.Value);
            }
            else if (withData)
            {
                _nodeService.CopyNodeWithNodeDeviceLinks(source.Id.Value, _currentNode.Id.Value);
            }
            else
            {
                _nodeService.CopyNode(source.Id.Value, _currentNode.Id.Value);
            }

            // The clipboard is told about the paste only after the service call succeeds, then the
            // tree and buttons are refreshed.
            _clipboard.Paste();
            LoadNodes();
            EnableViewButtons();
        }

        private List<Node> SelectedNodes()
        {
            // An empty list when nothing is selected, otherwise the single current node.
            return _currentNode == null ? new List<Node>() : new List<Node> { _currentNode };
        }

        private void SaveFavorites()
        {
            // Stores the list, notifies the session and refreshes the add and remove favourites
            // buttons.
            _userService.SaveFavoriteNodesForCurrentUser(_favoriteNodes);
            SessionEventAggregator.GetEvent<FavoriteNodesUpdatedEvent>().Publish(_favoriteNodes);
            EnableViewButtons();
        }

        private void CreateShell(ShellCreatorNames shellName, IViewParameter parameter)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = View.CurrentSessionId, ShellName = shellName, Parameter = parameter });
        }

        /// <summary>
        /// Builds a comma-separated list in a fixed order from the usage flags. For example,
        /// children plus documents gives "child nodes, documents". A null usage gives an empty
        /// string.
        /// </summary>
        private static string DescribeUsage(NodeUsage usage)
        {
            if (usage == null)
            {
                return string.Empty;
            }

            var usedAt = new List<string>();
            if (usage.HasAnyChildren) usedAt.Add("child nodes");
            if (usage.UsedInAnyNodeDeviceLink) usedAt.Add("approved devices");
            if (usage.UsedInAnyNodeNodeLink) usedAt.Add("linked MFLs");
            if (usage.UsedInAnyPartsList) usedAt.Add("parts lists");
            if (usage.UsedInAnyDeviceList) usedAt.Add("device lists");
            if (usage.UsedInAnyNodeDocumentLink) usedAt.Add("documents");
            if (usage.UsedInAnyLogbook) usedAt.Add("logbook entries");
            if (usage.UsedInAnyPermission) usedAt.Add("permissions");
            if (usage.UsedInAnyToken) usedAt.Add("tokens");
            if (usage.UsedInAnyInProcessTask) usedAt.Add("open tasks");
            return string.Join(", ", usedAt);
        }

        private void EditModeChanged(bool enabled)
        {
            View.CheckRibbonButtonEditMode(enabled);
            EnableViewButtons();
        }

        private void NavigateToNode(int nodeId)
        {
            // Selection of the node is left to the view; CurrentNodeChanged then updates
            // _currentNode.
            View.NavigateToNodeById(nodeId);
        }

        private void NodeSaved(Node node)
        {
            // Only redraws the grid; it does not reload the nodes.
            View.RefreshGrid();
        }

        private void ClipboardContentChanged(object sender, EventArgs e)
        {
            // Clipboard changes affect only the paste buttons, which EnableViewButtons recomputes.
            EnableViewButtons();
        }

        #endregion
    }
}
