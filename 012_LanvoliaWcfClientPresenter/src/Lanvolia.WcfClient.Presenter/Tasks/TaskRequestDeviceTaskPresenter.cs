using Autofac;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Users;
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
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
    /// <summary>
    /// Description of TaskRequestDeviceTaskPresenter.
    /// </summary>
    public class TaskRequestDeviceTaskPresenter : SessionPresenter<ITaskRequestDeviceTaskView>, ITaskRequestDeviceTaskPresenter
    {

        /// <summary>
        /// Every device in the view and on the drag-and-drop or clipboard must have an Id, because
        /// the duplicate checks below read Id.Value directly, which throws when the Id is null.
        /// </summary>
        private readonly IDeviceTaskService _deviceTaskService;
        private readonly IClipboard _clipboard;
        private readonly IDragDrop _dragDrop;
        private readonly IEventAggregator _eventAggregator;

        public TaskRequestDeviceTaskPresenter(IDeviceTaskService deviceTaskService,
                                              IApplicationContextProvider applicationContextProvider,
                                              IShowMessage showMessage,
                                              IClipboard clipboard,
                                              IDragDrop dragDrop,
                                              IEventAggregator eventAggregator)
            : base(applicationContextProvider, showMessage)
        {
            _deviceTaskService = deviceTaskService;
            _clipboard = clipboard;
            _dragDrop = dragDrop;
            _eventAggregator = eventAggregator;
        }

        public DevicesClipboard DragDropContent
        {
            get { return _dragDrop.Peek<DevicesClipboard>(); }
        }

        /// <summary>
        /// Within the Drag&amp;Drop the user can set if the devices come from the devices cart.
        /// In that case the Drag&amp;Drop should move the devices and not copy them into the users
        /// cart.
        /// </summary>
        public bool DevicesAreFromDevicesCart
        {
            get { return _dragDrop.DevicesAreFromDevicesCart; }
        }

        /// <summary>
        /// Performs a drag and drop operation. The devices are added to the list if
        /// they are not already in there.
        /// </summary>
        /// <param name="isMoveAction">True if the devices are to be moved, False if they are just to be copied.</param>
        public void DoDragDrop(bool isMoveAction)
        {
            // The drop action and the cart flag are set before the content check. A drop with no
            // DevicesClipboard content still records the action and clears
            // DevicesAreFromDevicesCart.
            _dragDrop.DropAction = isMoveAction ? DropAction.Move : DropAction.Copy;
            _dragDrop.DevicesAreFromDevicesCart = false;

            if (!_dragDrop.Has<DevicesClipboard>())
                return;

            List<ComposedDevice> droppedComposedDevices = new List<ComposedDevice>();

            // The cast relies on the Has<DevicesClipboard> check above. Devices whose Id is
            // already in the view are skipped. For example, if the view holds 3 and 5 and the drop
            // carries 5 and 8, only 8 is added.
            foreach (ComposedDevice composedDevice in ((DevicesClipboard)_dragDrop.Peek()).ComposedDevices)
            {
                if (View.Devices.Any(d => d.Id.Value == composedDevice.Id.Value) == false)
                    droppedComposedDevices.Add(composedDevice);
            }

            View.Devices.AddRange(droppedComposedDevices);

            // Only the newly added devices are passed to the grid refresh. The drag source is told
            // to drop after the view has taken the devices.
            View.RefreshDevicesGrid(droppedComposedDevices);
            _dragDrop.Drop(_dragDrop.DropAction);
        }

        /// <summary>
        /// Returns true if the content can be pasted meaning that the content is not empty, the user may create a device task
        /// for the devices, and a copy paste does not meet a clipboard content that was cut.
        /// </summary>
        /// <param name="isCopyPaste">Identifies paste as copy paste (false indicates a cut and paste)</param>
        /// <returns>true if the content can be pasted otherwise false</returns>
        public bool DevicesCanBePasted(DevicesClipboard clipboardContent, bool isCopyPaste)
        {
            if (clipboardContent == null)
                return false;

            // Paste is refused when a copy-paste meets content that was cut, or when the user
            // lacks device-task permission for any of the devices. A null clipboard always gives
            // false.
            bool isCutAction = isCopyPaste && _clipboard.IsClipboardActionCut;
            var composedDevices = clipboardContent.ComposedDevices.Cast<Device>().ToList();
            bool hasPermissionForDevices = HasPermissionForDeviceTask.Apply(applicationContextProvider, composedDevices);

            return isCutAction == false & hasPermissionForDevices;
        }

        /// <summary>
        /// Event triggered by the button 'OK'
        /// </summary>
        public void OkButtonClicked()
        {
            bool exceptionFound = false;

            CreateDeviceTaskRequest request = new CreateDeviceTaskRequest
            {
                Comment = View.Comment,
                RecipientIds = new List<int>(),
                IsOneTaskPerUserCreated = View.IsOneTaskPerUserCreated
            };

            // Users and devices without an Id are skipped silently. The OK button is only enabled
            // when both lists are non-empty, so the request normally carries recipients and
            // devices.
            foreach (User user in View.Users)
            {
                if (user.Id.HasValue == true)
                    request.RecipientIds.Add(user.Id.Value);
            }

            request.DeviceIds = new List<int>();

            foreach (Device device in View.Devices)
            {
                if (device.Id.HasValue == true)
                    request.DeviceIds.Add(device.Id.Value);
            }

            // Any failure is shown to the user and the shell stays open so the input is kept. The
            // shell closes only after the service call succeeds.
            try
            {
                _deviceTaskService.CreateDeviceTask(request);
            }
            catch (Exception ex)
            {
                View.ShowErrorMessageBox(ex.Message);
                exceptionFound = true;
            }

            if (exceptionFound == false)
                View.CloseShell();
        }

        /// <summary>
        /// Opens the window Select users.
        /// </summary>
        public void SelectUsers()
        {
            // The subscription lasts only for the Publish call. UsersSelected is reached only if
            // the select shell raises UsersSelectedEvent before Publish returns.
            SessionEventAggregator.GetEvent<UsersSelectedEvent>().Subscribe(UsersSelected);

            _eventAggregator.GetEvent<CreateShellEvent>()
                .Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.SelectUserShell,
                    Parameter = CreateSelectUserParameter()
                });

            SessionEventAggregator.GetEvent<UsersSelectedEvent>().Unsubscribe(UsersSelected);
        }

        /// <summary>
        /// Opens the window Select devices
        /// </summary>
        public void SelectDevices()
        {
            // The current devices are passed as not selectable. The selection is read back from
            // this same parameter instance after Publish returns.
            SelectDeviceParameter selectDeviceParameter = new SelectDeviceParameter
            {
                CallingForm = View.ParentFormOrSelf,
                GridSelectionMode = GridSelectionMode.MultiSelectionMode,
                NotSelectableDevices = View.Devices
            };

            _eventAggregator.GetEvent<CreateShellEvent>()
                .Publish(new CreateShellRequest { SessionId = View.CurrentSessionId, ShellName = ShellCreatorNames.SelectDevice, Parameter = selectDeviceParameter });

            List<Device> addedDevices = new List<Device>();
            // A null SelectedDevices means nothing was chosen. The buttons are still updated
            // below. Each entry must be a ComposedDevice, or the foreach cast throws.
            if (selectDeviceParameter.SelectedDevices != null)
            {
                foreach (ComposedDevice device in selectDeviceParameter.SelectedDevices)
                {
                    if (View.Devices.Any(d => d.Id.Value == device.Id.Value) == false)
                    {
                        View.Devices.Add(device);
                        addedDevices.Add(device);
                    }
                }
            }

            View.RefreshDevicesGrid(addedDevices);
            UpdateViewButton();
        }

        /// <summary>
        /// Updates the enabled state of the 'Ok' button in the View
        /// </summary>
        public void UpdateViewButton()
        {
            // OK needs at least one device, at least one user and all mandatory fields valid.
            View.OkButtonEnabled = View.Devices != null && View.Devices.Count > 0 &&
                                   View.Users != null && View.Users.Count > 0 &&
                                   View.AreAllMandatoryFieldsValid();
        }

        /// <summary>
        /// Removes the selected devices and updates the view.
        /// </summary>
        public void RemoveDevices(IEnumerable<Device> selectedDevices)
        {
            foreach (Device d in selectedDevices)
            {
                View.Devices.Remove(d);
            }

            View.RefreshDevicesGrid(null);
            UpdateViewButton();
        }

        /// <summary>
        /// Removes the selected users and updates the view.
        /// </summary>
        public void RemoveUsers(IEnumerable<User> selectedUser)
        {
            foreach (User u in selectedUser)
            {
                View.Users.Remove(u);
            }

            UpdateViewButton();
        }

        #region Overrides

        /// <summary>
        /// The lists are created before any parameter devices are applied, and both happen before
        /// base.OnViewLoaded.
        /// </summary>
        public override void OnViewLoaded()
        {
            View.Devices = new System.ComponentModel.BindingList<Device>();
            View.Users = new List<User>();

            TaskDeviceTaskParameter parameter = Parameter as TaskDeviceTaskParameter;
            if (parameter != null && parameter.Devices != null)
                SetDeviceListToView(parameter.Devices);
            base.OnViewLoaded();
        }

        #endregion

        #region private methods for edit view

        #region Select User and Devices

        /// <summary>
        /// Create the parameter for the shell Select Users.
        /// </summary>
        private SelectUserParameter CreateSelectUserParameter()
        {
            return new SelectUserParameter
            {
                CallingForm = View.ParentFormOrSelf,
                GridSelectionMode = GridSelectionMode.MultiSelectionMode,
                UsersWhichAreAlreadySelected = View.Users,

                LimitManufacturerManagersToManufacturers = View.Devices.Select(d => d.ManufacturerId).ToList()
            };
        }

        /// <summary>
        /// Set all devices into View
        /// </summary>
        private void SetDeviceListToView(IEnumerable<Device> devices)
        {
            // Duplicate Ids in the input are dropped and the first occurrence is kept. For
            // example, 4, 4, 9 gives 4 and 9.
            View.Devices = new System.ComponentModel.BindingList<Device>();
            List<Device> addedDevices = new List<Device>();

            foreach (ComposedDevice device in devices)
            {
                if (View.Devices.Any(d => d.Id.Value == device.Id.Value) == false)
                {
                    View.Devices.Add(device);
                    addedDevices.Add(device);
                }
            }

            View.RefreshDevicesGrid(addedDevices);
            UpdateViewButton();
        }

        /// <summary>
        /// Sets the selected users into the View.
        /// </summary>
        private void UsersSelected(List<User> users)
        {
            // There is no duplicate check here. The users already in the list are handed to the
            // select shell as UsersWhichAreAlreadySelected.
            foreach (User user in users)
            {
                View.Users.Add(user);
            }

            UpdateViewButton();
        }

        #endregion

        #endregion
    }
}
