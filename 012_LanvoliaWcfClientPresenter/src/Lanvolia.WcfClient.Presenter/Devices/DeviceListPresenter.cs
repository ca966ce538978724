/*
 * Lists the device lists of the current node and the devices of the selected list, and opens
 * detail shells for them. OnViewLoaded subscribes to session events and loads lists for the node
 * in the parameter; a NodeChangedEvent reloads for another node, and selecting a list loads its
 * devices. New and edited lists go out as CreateShellEvent requests and come back through
 * DeviceListSavedEvent, where lists new to the node are appended. _currentNode and
 * _selectedDeviceList feed the permission checks behind the button states. The subscriptions made
 * on load are released in OnViewCleanup.
 */
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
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
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Microsoft.Practices.Prism.Events;


namespace Lanvolia.WcfClient.Presenter.Devices
{
    internal class DeviceListPresenter : SessionPresenter<IDeviceListView>, IDeviceListPresenter
    {
        public DeviceListPresenter(IDeviceListService deviceListService, IApplicationContextProvider applicationContextProvider, IShowMessage showMessage,
            IEventAggregator eventAggregator, IClipboard clipboard, IDragDrop dragDrop)
            : base(applicationContextProvider, showMessage)
        {
            _deviceListService = deviceListService;
            _eventAggregator = eventAggregator;
            _clipboard = clipboard;
            _dragDrop = dragDrop;
        }

        /// <summary>
        /// The blank list opens in a detail shell in forced edit mode with switching disabled; it
        /// is not added here but appears once its DeviceListSavedEvent reaches DeviceListEdited.
        /// </summary>
        public void AddDeviceListAndStoreCurrentApprovedDevice()
        {
            // Without a node id the new list would have no NodeId, so nothing happens.
            if (_currentNode == null || !_currentNode.Id.HasValue)
                return;

            var deviceList = new DeviceList
            {
                DeviceListName = string.Empty,
                NodeId = _currentNode.Id.Value
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DeviceListDetail,
                Parameter = new DeviceListDetailParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    DeviceList = deviceList,
                    EditMode = true,
                    AllowSwitchEditMode = false
                }
            });
        }

        public void ChangeEditMode(bool b)
        {
            SetEditModeAndSendEditModeChangedEvent(b);
        }

        public void DeleteDeviceList()
        {
            if (_selectedDeviceList == null)
                return;

            // If the user declines, neither the service nor the view collection is touched.
            if (!View.AskIfDeviceListShouldReallyBeDeleted(_selectedDeviceList.DeviceListName))
                return;

            _deviceListService.DeleteDeviceList(_selectedDeviceList);
            View.DeviceLists.Remove(_selectedDeviceList);
        }

        /// <summary>
        /// Direct when the list belongs to the current node, FromUpper when it belongs to another
        /// node. For example, with current node 5, a list with NodeId 2 gives FromUpper and NodeId
        /// 5 gives Direct. A null item or a missing node id gives Undefined.
        /// </summary>
        public LevelIndicator GetLevelIndicator(DeviceList item)
        {
            if (item == null || _currentNode == null || !_currentNode.Id.HasValue)
                return LevelIndicator.Undefined;

            if (_currentNode.Id.Value != item.NodeId)
                return LevelIndicator.FromUpper;

            return LevelIndicator.Direct;
        }

        public override void OnViewLoaded()
        {
            RegisterEvents();

            // Only a NodeDetailParameter carrying a Node triggers loading; otherwise _currentNode
            // stays null and the node-dependent actions return early or stay disabled.
            if (Parameter is NodeDetailParameter nodeDetailParameter && nodeDetailParameter.Node != null)
                LoadDeviceListsByNode(nodeDetailParameter.Node);

            base.OnViewLoaded();
        }

        public override void OnViewCleanup()
        {
            UnregisterEvents();
        }

        public void SelectedDeviceListChanged(DeviceList deviceList)
        {
            _selectedDeviceList = deviceList;
            GetDevicesByDevicelist(_selectedDeviceList);
            UpdateViewButtons();
        }

        public void ShowDeviceListDetailShell()
        {
            if (_currentNode == null || !_currentNode.Id.HasValue)
                return;

            // The detail opens editable only when this view is in edit mode and the list may be
            // updated, so lists from another node open read-only and cannot switch to edit.
            var deviceListDetailParameter = new DeviceListDetailParameter
            {
                CallingForm = View.ParentFormOrSelf,
                DeviceList = _selectedDeviceList,
                EditMode = EditMode && AllowedToUpdate,
                AllowSwitchEditMode = AllowedToUpdate
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DeviceListDetail,
                Parameter = deviceListDetailParameter
            });
        }

        public void CopySelectedDevices()
        {
            var clipboardContent = GetDevicesForClipboard();
            if (clipboardContent != null)
                _clipboard.Copy(clipboardContent);
        }

        public void StartDragDropAction()
        {
            _dragDrop.IsAllowedToMove = false;
            // The payload is the same as for copying and is null when no device is selected.
            _dragDrop.Drag(GetDevicesForClipboard(), null);
        }

        public void SelectedDeviceChanged()
        {
            UpdateViewButtons();
        }

        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<Lanvolia.WcfClient.Common.Events.Nodes.NodeChangedEvent>().Subscribe(LoadDeviceListsByNode);
            SessionEventAggregator.GetEvent<DeviceListSavedEvent>().Subscribe(DeviceListEdited);
            _clipboard.ClipboardContentChanged += Clipboard_ContentChanged;
        }

        private void UnregisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<Lanvolia.WcfClient.Common.Events.Nodes.NodeChangedEvent>().Unsubscribe(LoadDeviceListsByNode);
            SessionEventAggregator.GetEvent<DeviceListSavedEvent>().Unsubscribe(DeviceListEdited);
            _clipboard.ClipboardContentChanged -= Clipboard_ContentChanged;
        }

        private void DeviceListEdited(DeviceList deviceList)
        {
            // A saved list is appended only if it belongs to the current node and no shown list
            // has the same Id. Saving an existing list just refreshes the grid. For example, with
            // node 5 and a saved list of NodeId 5 and Id 12 not in the grid, it is added. A list
            // without an Id never matches, so it counts as new.
            var isNewDeviceList = _currentNode != null && _currentNode.Id.HasValue &&
                                  deviceList.NodeId == _currentNode.Id.Value &&
                                  !View.DeviceLists.Any(d => d.Id.HasValue && deviceList.Id.HasValue && d.Id.Value == deviceList.Id.Value);

            if (isNewDeviceList)
                View.DeviceLists.Add(deviceList);

            View.RefreshDeviceListGrid();
            // Selection follows the saved list, so a newly created one becomes visible and
            // selected.
            View.MoveToDeviceList(deviceList);
        }

        private DevicesClipboard GetDevicesForClipboard()
        {
            // Returns null for no selection, which makes CopySelectedDevices skip the clipboard.
            if (View.SelectedDevices == null || View.SelectedDevices.Count <= 0) return null;

            return new DevicesClipboard { ComposedDevices = View.SelectedDevices.ToList() };
        }

        private void Clipboard_ContentChanged(object sender, System.EventArgs eventArgs)
        {
            UpdateViewButtons();
        }

        private void EditModusChanged(bool obj)
        {
            UpdateViewButtons();
        }

        private void GetDevicesByDevicelist(DeviceList list)
        {
            // A null list or one without an Id yields an empty device list instead of a service
            // call.
            View.Devices = list != null && list.Id.HasValue ? _deviceListService.GetAllDeviceListItemsForDeviceList(list.Id.Value).ToList() : new System.Collections.Generic.List<ComposedDevice>();
        }

        private void LoadDeviceListsByNode(Node node)
        {
            // Stored even when null or without an Id, so later permission checks and
            // GetLevelIndicator see the new node. The selected list is not reset here.
            _currentNode = node;
            if (node != null && node.Id.HasValue)
            {
                View.DeviceLists = _deviceListService.GetDeviceListsForNode(node.Id.Value).ToList();
            }
            else
            {
                View.DeviceLists = new System.Collections.Generic.List<DeviceList>();
            }
            
        }

        private void UpdateViewButtons()
        {
            // Edit mode can be toggled when the node grants any one of the add, delete or update
            // permissions.
            var nodeActionAvailable = _currentNode.HasPermission(NodePermissionFunction.AddPartsList)
                || _currentNode.HasPermission(NodePermissionFunction.DeletePartsList)
                || _currentNode.HasPermission(NodePermissionFunction.UpdatePartsList);

            // The edit-mode button shows as checked only when edit mode is on and also usable.
            View.CheckRibbonButtonEditMode(EditMode && nodeActionAvailable);
            View.EnableRibbonButtonEditMode(nodeActionAvailable);
            View.EnableShowDetailsButton(_currentNode != null && _selectedDeviceList != null);
            View.EnableAddButton(EditMode && AllowedToAdd);
            View.EnableDeleteButton(EditMode && AllowedToDelete);
            // Copying depends only on the device selection, not on edit mode or permissions.
            View.EnableCopyDeviceButton(View.SelectedDevices != null && View.SelectedDevices.Count > 0);
        }

        private bool AllowedToAdd
        {
            get
            {
                if (_currentNode == null)
                    return false;
                return _currentNode.HasPermission(NodePermissionFunction.AddPartsList);
            }
        }

        private bool AllowedToDelete
        {
            get
            {
                // Deleting requires a list owned directly by the current node; inherited or
                // undefined lists cannot be deleted.
                if (_currentNode == null || _selectedDeviceList == null || GetLevelIndicator(_selectedDeviceList) != LevelIndicator.Direct)
                    return false;
                return _currentNode.HasPermission(NodePermissionFunction.DeletePartsList);
            }
        }

        private bool AllowedToUpdate
        {
            get
            {
                // Only FromUpper is excluded here, so an Undefined level (node without Id) still
                // falls through to the permission check.
                if (_currentNode == null || _selectedDeviceList == null || GetLevelIndicator(_selectedDeviceList) == LevelIndicator.FromUpper)
                    return false;
                return _currentNode.HasPermission(NodePermissionFunction.UpdatePartsList);
            }
        }

        private readonly IDeviceListService _deviceListService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IClipboard _clipboard;
        private readonly IDragDrop _dragDrop;

        private Node _currentNode;
        private DeviceList _selectedDeviceList;
    }
}
