/*
 * Shows the device classes of one selected manufacturer, or every device class when opened without
 * a manufacturer, and lets a user holding that manufacturer's EditManufacturerDeviceClasses
 * permission add, edit and delete them. OnViewLoaded subscribes to the session edit-mode and
 * manufacturer-selection events and to the application-wide device-class-saved event, then fills
 * the list; OnViewCleanup removes the same subscriptions. Adding and editing happen in a separate
 * detail shell opened through CreateShellEvent, and the saved result comes back through
 * DeviceClassSaved, which merges it into the list. _selectedManufacturer is the shared state that
 * every permission check and button state depends on.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Events.Manufacturers;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Manufacturers
{
    public class ManufacturerDeviceClassesPresenter : SessionPresenter<IManufacturerDeviceClassesView>, IManufacturerDeviceClassesPresenter
    {
        private readonly IDeviceService _deviceService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Null until a manufacturer with an Id arrives through the view parameter or a
        /// ManufacturerSelectedEvent; while null, every Allowed property is false.
        /// </summary>
        private Manufacturer _selectedManufacturer;

        public ManufacturerDeviceClassesPresenter(IDeviceService deviceService, IApplicationContextProvider applicationContextProvider, IShowMessage showMessage, IEventAggregator eventAggregator)
            : base(applicationContextProvider, showMessage)
        {
            _deviceService = deviceService;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Unlike update and delete, adding needs no selected row, only a manufacturer and its
        /// permission.
        /// </summary>
        private bool AllowedToAddDeviceClasses
        {
            get { return _selectedManufacturer != null && _selectedManufacturer.HasPermission(ManufacturerPermissionFunction.EditManufacturerDeviceClasses); }
        }

        /// <summary>
        /// Deleting uses the update rule, so it also needs a selected device class.
        /// </summary>
        private bool AllowedToDeleteDeviceClasses
        {
            get { return AllowedToUpdateDeviceClasses; }
        }

        private bool AllowedToUpdateDeviceClasses
        {
            get
            {
                return View.SelectedDeviceClass != null && _selectedManufacturer != null && _selectedManufacturer.HasPermission(ManufacturerPermissionFunction.EditManufacturerDeviceClasses);
            }
        }

        /// <summary>
        /// The new class is created in the detail shell; it reaches this list only when that shell
        /// raises DeviceClassSaved.
        /// </summary>
        public void AddNewDeviceClass()
        {
            _eventAggregator
                .GetEvent<CreateShellEvent>()
                .Publish(
                    new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId,
                        ShellName = ShellCreatorNames.DeviceClassDetail,
                        Parameter = CreateDeviceClassDetailParameterToAddNewDeviceClass()
                    });
        }
        public void ChangeEditMode(bool enable)
        {
            SetEditModeAndSendEditModeChangedEvent(enable);
        }

        public void DeleteDeviceClass()
        {
            // Nothing is deleted without a selected row and a confirmed prompt.
            if (View.SelectedDeviceClass == null)
            {
                return;
            }

            if (!View.AskIfDeviceClassShouldReallyBeDeleted(View.SelectedDeviceClass.DeviceClassName))
            {
                return;
            }

            try
            {
                // The row leaves the list only after the service delete returns; a
                // DeviceClassIsStillInUseException keeps the list unchanged and shows where the
                // class is used, and any other exception propagates.
                _deviceService.DeleteDeviceClass(View.SelectedDeviceClass);
                View.DeviceClasses.Remove(View.SelectedDeviceClass);
            }
            catch (DeviceClassIsStillInUseException exception)
            {
                View.ShowDeviceClassIsStillInUseMessage(exception.DeviceClassUsage);
            }
        }

        public override void OnViewLoaded()
        {
            // Subscriptions are made before the list is filled, and base.OnViewLoaded runs last,
            // after the buttons are set.
            RegisterEvents();

            var manufacturerDetailParameter = Parameter as ManufacturerDetailParameter;

            // A manufacturer without an Id is treated like no manufacturer at all.
            if (manufacturerDetailParameter != null && manufacturerDetailParameter.Manufacturer != null && manufacturerDetailParameter.Manufacturer.Id.HasValue)
            {
                SelectedManufacturerChanged(manufacturerDetailParameter.Manufacturer);
            }
            else
            {
                // Without a manufacturer the full list is shown, and _selectedManufacturer stays
                // null, so add, update and delete stay disabled.
                View.DeviceClasses = _deviceService.GetAllDeviceClasses();
            }

            UpdateViewButtons();
            base.OnViewLoaded();
        }

        public override void OnViewCleanup()
        {
            // Unsubscribes the same handlers RegisterEvents added, so no event reaches this
            // presenter after cleanup.
            UnregisterEvents();
            base.OnViewCleanup();
        }

        public void SelectedDeviceClassChanged(DeviceClass deviceClass)
        {
            UpdateViewButtons();
        }

        public void ShowDeviceClassDetailView(DeviceClass deviceClass)
        {
            _eventAggregator
                .GetEvent<CreateShellEvent>()
                .Publish(
                    new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId,
                        ShellName = ShellCreatorNames.DeviceClassDetail,
                        Parameter = CreateDeviceClassDetailParameterToEditDeviceClass(deviceClass)
                    });
        }

        private DeviceClassDetailParameter CreateDeviceClassDetailParameterToAddNewDeviceClass()
        {
            // ManufacturerId falls back to 0 when no manufacturer or no Id is set; the shell
            // always opens in edit mode and cannot switch out of it.
            return new DeviceClassDetailParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    DeviceClass = new DeviceClass { DeviceClassName = string.Empty, ManufacturerId = ((_selectedManufacturer == null) || !_selectedManufacturer.Id.HasValue) ? 0 : _selectedManufacturer.Id.Value },
                    Manufacturers = null,
                    EditMode = true,
                    AllowSwitchEditMode = false
                };
        }

        private DeviceClassDetailParameter CreateDeviceClassDetailParameterToEditDeviceClass(DeviceClass deviceClass)
        {
            // The shell is editable only when this presenter is in edit mode and the update rule
            // holds; for example, edit mode on with no selected row gives a read-only shell that
            // cannot be switched. The rule checks View.SelectedDeviceClass, not the deviceClass
            // argument.
            return new DeviceClassDetailParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Manufacturers = null,
                    DeviceClass = deviceClass,
                    EditMode = EditMode && AllowedToUpdateDeviceClasses,
                    AllowSwitchEditMode = AllowedToUpdateDeviceClasses
                };
        }

        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModeChanged);
            SessionEventAggregator.GetEvent<ManufacturerSelectedEvent>().Subscribe(SelectedManufacturerChanged);
            // Saves are heard on the application-wide aggregator rather than the session one, so
            // DeviceClassSaved filters them by manufacturer.
            _eventAggregator.GetEvent<DeviceClassSavedEvent>().Subscribe(DeviceClassSaved);
        }

        private void UnregisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModeChanged);
            SessionEventAggregator.GetEvent<ManufacturerSelectedEvent>().Unsubscribe(SelectedManufacturerChanged);
            _eventAggregator.GetEvent<DeviceClassSavedEvent>().Unsubscribe(DeviceClassSaved);
        }

        private void DeviceClassSaved(DeviceClass deviceClass)
        {
            // Saves for other manufacturers, or any save while no manufacturer is selected, are
            // ignored.
            if (_selectedManufacturer != null && _selectedManufacturer.Id == deviceClass.ManufacturerId)
            {
                // A known Id means an edit: the saved values are copied into the instance already
                // in the list and the grid is redrawn; an unknown Id means a new class, which is
                // appended and scrolled to.
                if (View.DeviceClasses.Any(d => d.Id == deviceClass.Id))
                {
                    deviceClass.CloneTo(View.DeviceClasses.First(d => d.Id == deviceClass.Id));
                    View.RefreshDeviceClassesGrid();
                }
                else
                {
                    View.DeviceClasses.Add(deviceClass);
                    View.MoveToDeviceClass(deviceClass);
                }
            }
        }

        private void EditModeChanged(bool isEnabled)
        {
            UpdateViewButtons();
        }

        private void SelectedManufacturerChanged(Manufacturer manufacturer)
        {
            _selectedManufacturer = manufacturer;
            // No manufacturer, or one without an Id, yields an empty list instead of a service
            // call.
            View.DeviceClasses = (_selectedManufacturer != null && _selectedManufacturer.Id.HasValue)
                ? _deviceService.GetDeviceClassesByManufacturerId(_selectedManufacturer.Id.Value)
                : new List<DeviceClass>();

            UpdateViewButtons();
        }

        private void UpdateViewButtons()
        {
            // The edit-mode toggle is usable when any right applies; for example, with no
            // manufacturer selected all three are false, so the toggle is disabled and unchecked,
            // while the details button still follows the row selection alone.
            bool allowed = AllowedToUpdateDeviceClasses || AllowedToAddDeviceClasses || AllowedToDeleteDeviceClasses;

            View.CheckEditModeButton(EditMode && allowed);
            View.EnableEditModeButton(allowed);
            View.EnableDeviceClassDetailsButton(View.SelectedDeviceClass != null);
            View.EnableAddDeviceClassButton(EditMode && AllowedToAddDeviceClasses);
            View.EnableDeleteDeviceClassButton(EditMode && AllowedToDeleteDeviceClasses);
        }
    }
}
