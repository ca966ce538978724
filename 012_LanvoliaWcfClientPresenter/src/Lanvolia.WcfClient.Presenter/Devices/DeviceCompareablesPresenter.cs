/*
 * Manages comparable groups of devices for one session view: it loads either all groups or the
 * groups of a given device, shows the devices of the selected group, and adds or removes devices
 * and groups through the device comparable service. Devices arrive through a select-device shell,
 * clipboard paste or drag-drop, and all three paths end in DevicesSelectedForComparableGroup. That
 * method sends up to 25 device ids per service call. The _editMode flag, the presenter's
 * SelectedDevice and the view's lists are shared state, and UpdateViewButtons recomputes every
 * button's enabled state after each change. Events are registered in OnViewLoaded and must be
 * released in OnViewCleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Interaction;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;

namespace Lanvolia.WcfClient.Presenter.Devices
{
    public class DeviceCompareablesPresenter : SessionPresenter<IDeviceCompareablesView>, IDeviceCompareablesPresenter
    {

        #region Private Instance Variables

        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IDeviceComparableService _deviceComparableService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IDragDrop _dragDrop;
        private readonly IClipboard _clipboard;

        /// <summary>
        /// Set only through ChangeEditMode, which also refreshes the buttons and the ribbon; most
        /// editing buttons and the paste/drop check require it to be true.
        /// </summary>
        private bool _editMode;
        #endregion

        #region Constructors

        public DeviceCompareablesPresenter(IDeviceComparableService deviceComparableService,
                                           IApplicationContextProvider applicationContextProvider,
                                           IEventAggregator eventAggregator,
                                           IDragDrop dragDrop,
                                           IShowMessage showMessage,
                                           IClipboard clipboard) : base(applicationContextProvider, showMessage)
        {
            _deviceComparableService = deviceComparableService;
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
            _dragDrop = dragDrop;
            _clipboard = clipboard;
        }

        #endregion

        #region Public Instance Properties

        /// <summary>
        /// The device handed in through DeviceComparablesParameter or a DeviceChangedEvent, as
        /// distinct from View.SelectedDevice, which is the row picked in the device grid.
        /// </summary>
        public Device SelectedDevice { get; private set; }

        public DevicesClipboard DragDropContent
        {
            // Yields null, not an exception, when the drag-drop holder has no DevicesClipboard.
            get { return _dragDrop.Has<DevicesClipboard>() ? _dragDrop.Peek<DevicesClipboard>() : null; }
        }

        public bool DevicesAreFromDevicesCart
        {
            get { return _dragDrop.DevicesAreFromDevicesCart; }
        }

        #endregion

        #region Public Instance Methods

        public void AddDevicesToDeviceComparableGroup()
        {
            // Devices already in the group are passed as not selectable, so the picker cannot
            // offer duplicates.
            List<Device> notSelectableDevices = View.Devices.ToList();
            // The subscription lasts only for the Publish call, so
            // DevicesSelectedForComparableGroup sees a DevicesSelectedEvent only if it is raised
            // before Publish returns.
            SessionEventAggregator.GetEvent<DevicesSelectedEvent>().Subscribe(DevicesSelectedForComparableGroup);
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectDevice,
                Parameter = CreateSelectDeviceParameter(notSelectableDevices)
            });
            SessionEventAggregator.GetEvent<DevicesSelectedEvent>().Unsubscribe(DevicesSelectedForComparableGroup);
        }

        public void ChangeEditMode(bool enable)
        {
            _editMode = enable;
            UpdateViewButtons();
            View.CheckRibbonButtonEditMode(_editMode);
        }

        public void DeleteComparableGroup(DeviceComparableGroup group)
        {
            // Nothing is deleted unless the user confirms in the view.
            if (!View.AskIfComparableGroupShouldReallyBeDeleted(group.ComparableGroupName))
            {
                return;
            }
            _deviceComparableService.DeleteDeviceComparableGroup(group);
            View.ComparableGroups.Remove(group);
            UpdateViewButtons();
        }

        public void DeleteDeviceFromGroup(Device device, DeviceComparableGroup group)
        {
            // Builds one confirmation line of the form "LanvoliaId type description", with type
            // and description read in the user's configured data language.
            var idents = new List<string> { string.Format("{0} {1} {2}", device.LanvoliaId, device.DeviceTypeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage], device.Description[_applicationContextProvider.User.ConfigData.Custom.DataLanguage]) };
            if (!View.AskIfDeviceShouldReallyBeDeletedFromGroup(idents))
            {
                return;
            }
            // Removes the database link first, then the row from the view's list; the grid needs
            // an explicit refresh to show it.
            _deviceComparableService.DeleteDeviceComparableByDeviceComparableGroupAndDevice(group.Id.Value, device.Id.Value);
            View.Devices.Remove(device);
            View.RefreshDeviceGrid();
            UpdateViewButtons();
        }

        public override void OnViewCleanup()
        {
            // Releases the clipboard and event subscriptions taken in OnViewLoaded before the base
            // cleanup runs.
            UnregisterEvents();
            base.OnViewCleanup();
        }

        public override void OnViewLoaded()
        {
            // Registering first means DeviceChanged and group-saved events are handled from the
            // start of loading.
            RegisterEvents();
            bool hasEditPermission = _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.EditDeviceSubstitutionComparable);
            View.EnableEditButton(hasEditPermission);
            // Edit mode starts on only if the user holds the permission and the inherited EditMode
            // is already true; without the permission the edit button is also disabled.
            ChangeEditMode(hasEditPermission && EditMode);
            if (Parameter is DeviceComparablesParameter)
            {
                var compParam = Parameter as DeviceComparablesParameter;
                SelectedDevice = compParam.Device;
                View.SetGivenDevice(SelectedDevice);
                // A device without an Id gets no group lookup; it is only shown in the view.
                if (compParam.Device.Id.HasValue)
                {
                    DeviceChanged(SelectedDevice);
                }
            }
            base.OnViewLoaded();
        }

        public void SaveDeviceInGroup(Device device, DeviceComparableGroup group)
        {
            // Returns silently when either the group or the device has not been stored yet, since
            // both ids are needed for the service call.
            if (!group.Id.HasValue || !device.Id.HasValue)
            {
                return;
            }

            _deviceComparableService.AddDevicesToDeviceComparableGroup(group.Id.Value, new List<int> { device.Id.Value });
            View.Devices.Add(device);
            View.RefreshDeviceGrid();
            UpdateViewButtons();
        }

        public void SelectedComparableGroupChanged(DeviceComparableGroup group)
        {
            // Replaces the device list with the members of the newly selected group rather than
            // merging.
            View.Devices = _deviceComparableService.GetAllDevicesInDeviceComparableGroup(group.Id.Value).ToList();
            UpdateViewButtons();
        }

        public void ShowAllComparableGroups()
        {
            // Loads every group, unlike DeviceChanged, which loads only the groups containing one
            // device.
            View.ComparableGroups = _deviceComparableService.GetAllComparableGroups();
            View.Devices = View.SelectedComparableGroup == null
                ? new List<Device>()
                : _deviceComparableService.GetAllDevicesInDeviceComparableGroup(View.SelectedComparableGroup.Id.Value).ToList();
            UpdateViewButtons();
        }

        public void AddDeviceCompareableGroup()
        {
            var deviceCompareableGroupDetailParameter = CreateDeviceCompareableGroupDetailParameterToAddNewDeviceComparableGroup();
            // The handler also unsubscribes itself when it runs; the Unsubscribe after Publish
            // covers the case where no save event arrives while the detail shell is open.
            _eventAggregator.GetEvent<DeviceCompareableGroupSavedEvent>().Subscribe(DeviceCompareableGroupAdded);
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DeviceCompareableGroupDetail,
                Parameter = deviceCompareableGroupDetailParameter
            });
            _eventAggregator.GetEvent<DeviceCompareableGroupSavedEvent>().Unsubscribe(DeviceCompareableGroupAdded);
            UpdateViewButtons();
        }

        public void ShowDetailViewForDeviceCompareableGroup(DeviceComparableGroup group)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DeviceCompareableGroupDetail,
                Parameter = CreateDeviceCompareableGroupDetailParameterToEditDeviceComparableGroup(group)
            });
            // After the shell request returns, the group object is saved through the service and
            // becomes the selected group again; isNewGroup is left false, so the group list is
            // refreshed, not appended to.
            SaveComparableGroup(group);
        }

        public void ShowDeviceDetailShell()
        {
            // Reads View.SelectedDevice without a null check, so a device row must be selected
            // before this is called.
            if (!View.SelectedDevice.Id.HasValue)
            {
                return;
            }
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DeviceDetailShell,
                Parameter = CreateDeviceDetailParameter()
            });
        }

        public void StartDragDropAction()
        {
            // Drags from this view are copy-only; devices are never moved out of a comparable
            // group.
            _dragDrop.IsAllowedToMove = false;
            _dragDrop.Drag(GetDevicesForClipboard(), null);
        }

        public void CopySelectedDevices()
        {
            var devicesForClipboard = GetDevicesForClipboard();
            if (devicesForClipboard != null)
            {
                _clipboard.Copy(devicesForClipboard);
            }
        }

        public void SelectedDeviceChanged()
        {
            UpdateViewButtons();
        }

        public void PasteSelectedDevices()
        {
            // The cast assumes the clipboard holds a DevicesClipboard; UpdateViewButtons enables
            // the paste button only in that case.
            var content = (DevicesClipboard)_clipboard.Paste();
            DevicesSelectedForComparableGroup(content.ComposedDevices);
            UpdateViewButtons();
        }

        public bool IsAllowedToPasteOrDropDeviceComparable(DevicesClipboard dc)
        {
            // Allowed only when content exists, edit mode is on, a group is selected, no clipboard
            // device is already in the group, and none is Deleted or Locked. Example: the group
            // shows ids 3 and 7 and the clipboard holds id 7, so the intersection is not empty and
            // the result is false.
            return dc != null && _editMode && View.SelectedComparableGroup != null && View.Devices.Select(d => d.Id.Value).Intersect(dc.ComposedDevices.Select(d => d.Id.Value)).Any() == false &&
                dc.ComposedDevices.All(d => d.DeviceStatus != DeviceStatus.Deleted && d.DeviceStatus != DeviceStatus.Locked);
        }

        public void DoDragDrop(bool isMoveAction)
        {
            // Drop action and the cart flag are reset before the content check, so they are set
            // even when nothing is dropped.
            _dragDrop.DropAction = isMoveAction ? DropAction.Move : DropAction.Copy;
            _dragDrop.DevicesAreFromDevicesCart = false;
            if (!_dragDrop.Has<DevicesClipboard>())
            {
                return;
            }
            var dc = (DevicesClipboard)_dragDrop.Peek();
            DevicesSelectedForComparableGroup(dc.ComposedDevices);
            // The drop is completed only after the devices have been written to the group and
            // added to the view.
            _dragDrop.Drop(_dragDrop.DropAction);
        }

        #endregion

        #region Private Instance Methods

        private SelectDeviceParameter CreateSelectDeviceParameter(List<Device> notSelectableDevices)
        {
            return new SelectDeviceParameter
            {
                CallingForm = View.ParentFormOrSelf,
                NotSelectableDevices = notSelectableDevices,
                GridSelectionMode = GridSelectionMode.MultiSelectionMode,
                AllowedDeviceStatus = new List<DeviceStatus> { DeviceStatus.Active, DeviceStatus.Locked }
            };
        }

        private DeviceDetailParameter CreateDeviceDetailParameter()
        {
            return new DeviceDetailParameter
            {
                CallingForm = View.ParentFormOrSelf,
                DeviceIdToLoad = View.SelectedDevice.Id,
                ReadOnly = false,
                IsNewDevice = false,
                EnableEditMode = EditMode
            };
        }

        private DeviceCompareableGroupDetailParameter CreateDeviceCompareableGroupDetailParameterToEditDeviceComparableGroup(DeviceComparableGroup group)
        {
            return new DeviceCompareableGroupDetailParameter
            {
                CallingForm = View.ParentFormOrSelf,
                DeviceComparableGroup = group,
                EditMode = _editMode,
                AllowSwitchEditMode = true
            };
        }

        private DeviceCompareableGroupDetailParameter CreateDeviceCompareableGroupDetailParameterToAddNewDeviceComparableGroup()
        {
            return new DeviceCompareableGroupDetailParameter
            {
                CallingForm = View.ParentFormOrSelf,
                DeviceComparableGroup = new DeviceComparableGroup(),
                EditMode = _editMode,
                AllowSwitchEditMode = true
            };
        }

        private GenericProgressParameter CreateGenericProgressParameter(List<ComposedDevice> devices, List<Action> actionList)
        {
            return new GenericProgressParameter
            {
                CallingForm = View.ParentFormOrSelf,
                PacketSizePerAction = 25,
                TotalNumberOfItems = devices.Count,
                ActionList = actionList,
                ViewCaption = View.GetSaveDevicesComparablesFormCaption(),
                ObjectTypeName = View.GetDevicesComparablesResourceName()
            };
        }

        private void RegisterEvents()
        {
            _clipboard.ClipboardContentChanged += Clipboard_ContentChanged;
            SessionEventAggregator.GetEvent<DeviceChangedEvent>().Subscribe(DeviceChanged);
            _eventAggregator.GetEvent<DeviceCompareableGroupSavedEvent>().Subscribe(DeviceCompareableGroupSaved);
        }

        private void UnregisterEvents()
        {
            _clipboard.ClipboardContentChanged -= Clipboard_ContentChanged;
            SessionEventAggregator.GetEvent<DeviceChangedEvent>().Unsubscribe(DeviceChanged);
            _eventAggregator.GetEvent<DeviceCompareableGroupSavedEvent>().Unsubscribe(DeviceCompareableGroupSaved);
        }

        private void UpdateViewButtons()
        {
            var groupSelected = View.SelectedComparableGroup != null;
            View.EnableDeleteComparableGroupButton(View.SelectedComparableGroup != null && _editMode);
            View.EnableAddComparableButton(_editMode);
            View.EnableAddDevicesToDeviceCompareableGroupButton(groupSelected && _editMode);

            var deviceSelected = View.SelectedDevice != null;
            View.EnableCopyButton(deviceSelected);
            View.EnableDeviceDetailsButton(deviceSelected);
            View.EnableRemoveDeviceButton(deviceSelected && _editMode);

            // Paste is enabled only for device content that passes the same rules as a drop.
            if (_clipboard.ClipboardContent is DevicesClipboard)
            {
                View.EnablePasteButton(IsAllowedToPasteOrDropDeviceComparable((DevicesClipboard)_clipboard.ClipboardContent));
            }
            else
            {
                View.EnablePasteButton(false);
            }

            // Adding the given device requires a selected group, a device not already listed
            // (compared by Id), a status other than Locked, and edit mode.
            View.EnableAddSelectedDeviceButton(groupSelected && SelectedDevice != null && View.Devices.All(x => x.Id != SelectedDevice.Id)
                                               && (SelectedDevice.DeviceStatus != DeviceStatus.Locked) && _editMode);
        }

        private DevicesClipboard GetDevicesForClipboard()
        {
            // With no device row selected there is nothing to copy or drag, and callers receive
            // null.
            if (View.SelectedDevice == null)
            {
                return null;
            }
            return new DevicesClipboard
            {
                ComposedDevices = new List<ComposedDevice> { Mapper.Map<Device, ComposedDevice>(View.SelectedDevice) },
                DragSource = View
            };
        }

        private void SaveComparableGroup(DeviceComparableGroup group, bool isNewGroup = false)
        {
            // The service's returned group, not the argument, is what the view selects afterwards.
            var newGroup = _deviceComparableService.SaveDeviceComparableGroup(group);
            if (isNewGroup)
            {
                View.ComparableGroups.Add(newGroup);
            }
            View.RefreshComparableGroupsGrid();
            View.SelectedComparableGroup = newGroup;
            UpdateViewButtons();
        }

        /// <summary>
        /// Splits the list into chunks of 25 and returns one service call per chunk. Example: 60
        /// devices give chunks of 25, 25 and 10, so three actions. The loop empties the list it is
        /// given, which is why the caller passes a copy.
        /// </summary>
        private List<Action> BuildActionListToApproveDevices(List<ComposedDevice> devices)
        {
            var chunkedDevices = new List<List<ComposedDevice>>();
            while (devices.Count > 0)
            {
                chunkedDevices.Add(devices.Take(25).ToList());
                devices.RemoveRange(0, devices.Count >= 25 ? 25 : devices.Count);
            }
            return chunkedDevices.Select(t => new Action(() =>
            {
                // The selected group is read when each action runs, not when the list is built.
                _deviceComparableService.AddDevicesToDeviceComparableGroup(View.SelectedComparableGroup.Id.Value, t.Select(d => d.Id.Value).ToList());
            })).ToList();
        }

        private void Clipboard_ContentChanged(object sender, EventArgs eventArgs)
        {
            UpdateViewButtons();
        }

        private void DeviceChanged(Device device)
        {
            SelectedDevice = device;
            // Dereferences device.Id, so callers pass only stored devices; OnViewLoaded checks
            // HasValue first.
            View.ComparableGroups = _deviceComparableService.GetAllDeviceComparableGroupsForDevice(device.Id.Value);
            View.Devices = View.SelectedComparableGroup == null
                ? new List<Device>()
                : _deviceComparableService.GetAllDevicesInDeviceComparableGroup(View.SelectedComparableGroup.Id.Value).ToList();
            UpdateViewButtons();
        }
        
        private void DeviceCompareableGroupAdded(DeviceComparableGroup deviceComparableGroup)
        {
            // Appends the new group, scrolls the view to it, then drops this one-shot
            // subscription.
            View.ComparableGroups.Add(deviceComparableGroup);
            View.MoveToDeviceCompareableGroup(deviceComparableGroup);
            _eventAggregator.GetEvent<DeviceCompareableGroupSavedEvent>().Unsubscribe(DeviceCompareableGroupAdded);
        }

        private void DeviceCompareableGroupSaved(DeviceComparableGroup deviceComparableGroup)
        {
            View.RefreshComparableGroupsGrid();
        }


        private void DevicesSelectedForComparableGroup(List<ComposedDevice> devices)
        {
            var actionList = BuildActionListToApproveDevices(devices.ToList());
            // Up to 25 devices form one chunk and are saved directly; above that, the generic
            // progress shell runs the chunked actions. Example: 30 devices make two actions,
            // handed to the shell with a total of 30.
            if (devices.Count <= 25)
            {
                actionList[0].Invoke();
            }
            else
            {
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.GenericProgressView,
                    Parameter = CreateGenericProgressParameter(devices, actionList)
                });
            }
            // Every device is appended to the view whichever path saved it, followed by a single
            // grid refresh.
            foreach (var device in devices)
            {
                View.Devices.Add(device);
            }
            View.RefreshDeviceGrid();
            UpdateViewButtons();
        }

        #endregion

    }
}
