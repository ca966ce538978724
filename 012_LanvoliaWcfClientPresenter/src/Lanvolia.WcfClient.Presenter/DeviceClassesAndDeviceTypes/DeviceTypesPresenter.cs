/*
 * Lists device types and drives the buttons that add, edit, delete or open them, based on the
 * selection, edit mode and the user's global permissions. OnViewLoaded loads the list from the
 * device service and subscribes to session edit-mode changes; OnViewCleanup removes that
 * subscription. Adding and opening details both publish CreateShellEvent for the device type
 * detail shell. Each subscribes to DeviceTypeSavedEvent only for the span of that publish call, so
 * a save published during the call updates the list or refreshes the grid. Deletion asks the view
 * for confirmation and removes the row only after the service call succeeds.
 */
using System;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.DeviceClassesAndDeviceTypes
{
    public class DeviceTypesPresenter : SessionPresenter<IDeviceTypesView>, IDeviceTypesPresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IDeviceService _deviceService;
        private readonly IEventAggregator _eventAggregator;

        public DeviceTypesPresenter(IDeviceService deviceTypeService, IEventAggregator eventAggregator,
            IShowMessage showMessage, IApplicationContextProvider applicationContextProvider)
            : base(applicationContextProvider, showMessage)
        {
            _eventAggregator = eventAggregator;
            _deviceService = deviceTypeService;
            _applicationContextProvider = applicationContextProvider;
        }

        /// <summary>
        /// Needs no selection, only the AddDeviceTypes permission.
        /// </summary>
        private bool AllowedToAdd
        {
            get { return _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.AddDeviceTypes); }
        }

        /// <summary>
        /// Same rule as updating: a selected row plus the EditDeviceTypes permission.
        /// </summary>
        private bool AllowedToDelete
        {
            get { return AllowedToUpdate; }
        }

        private bool AllowedToUpdate
        {
            get { return View.SelectedDeviceType != null && _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.EditDeviceTypes); }
        }

        public void AddNewDeviceType()
        {
            // The subscription covers only the Publish call below. A save published after the
            // Unsubscribe no longer reaches DeviceTypeAdded.
            _eventAggregator.GetEvent<DeviceTypeSavedEvent>().Subscribe(DeviceTypeAdded);

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DeviceTypeDetail,
                Parameter = CreateDeviceTypeDetailParameterToAddNewDeviceType()
            });

            _eventAggregator.GetEvent<DeviceTypeSavedEvent>().Unsubscribe(DeviceTypeAdded);
        }

        public void ChangeEditMode(bool enable)
        {
            SetEditModeAndSendEditModeChangedEvent(enable);
        }

        public void SelectedDeviceTypeChanged()
        {
            UpdateViewButtons();
        }

        public void DeleteDeviceType()
        {
            if (View.SelectedDeviceType == null) return;
            // Nothing happens without a selection or when the user declines. The translated name
            // is passed for the question.
            if (!View.AskIfDeviceTypeShouldReallyBeDeleted(View.SelectedDeviceType.TranslatedValue)) return;

            try
            {
                _deviceService.DeleteDeviceType(View.SelectedDeviceType);
            }
            catch (DeviceTypeIsStillInUseException)
            {
                View.ShowDeviceTypeIsStillInUserMessage();
                return;
            }

            // The row is removed only after the service call has returned.
            View.DeviceTypes.Remove(View.SelectedDeviceType);
        }

        public override void OnViewLoaded()
        {
            // Subscribed before the first button update, so edit-mode changes after loading also
            // refresh the buttons.
            RegisterEvents();

            View.DeviceTypes = _deviceService.GetDeviceTypes();

            UpdateViewButtons();
            base.OnViewLoaded();
        }

        public override void OnViewCleanup()
        {
            UnregisterEvents();
            base.OnViewCleanup();
        }

        public void ShowDetailViewForSelectedDeviceClass()
        {
            // A save here only refreshes the grid. The detail presenter writes the saved values
            // onto View.SelectedDeviceType, which is the instance already in the list.
            _eventAggregator.GetEvent<DeviceTypeSavedEvent>().Subscribe(DeviceTypeSaved);

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DeviceTypeDetail,
                Parameter = CreateDeviceTypeDetailParameterToEditDeviceType()
            });

            _eventAggregator.GetEvent<DeviceTypeSavedEvent>().Unsubscribe(DeviceTypeSaved);
        }

        public void SetContextualElement()
        {
            // Publishes on the session aggregator; with no selection, null is published.
            SessionEventAggregator.GetEvent<ContextualElementForStatusBarChangedEvent>().Publish(View.SelectedDeviceType);
        }

        /// <summary>
        /// Opens with a new DeviceType and AllowSwitchEditMode false, so the detail view takes this
        /// list's current edit mode and cannot toggle it.
        /// </summary>
        private DeviceTypeDetailParameter CreateDeviceTypeDetailParameterToAddNewDeviceType()
        {
            return new DeviceTypeDetailParameter
            {
                CallingForm = View.ParentFormOrSelf,
                DeviceType = new DeviceType(),
                EditMode = EditMode,
                AllowSwitchEditMode = false
            };
        }

        /// <summary>
        /// Edit mode passes on only when the user may update. For example, EditMode true without
        /// the EditDeviceTypes permission gives EditMode false and no toggle.
        /// </summary>
        private DeviceTypeDetailParameter CreateDeviceTypeDetailParameterToEditDeviceType()
        {
            return new DeviceTypeDetailParameter
            {
                CallingForm = View.ParentFormOrSelf,
                DeviceType = View.SelectedDeviceType,
                EditMode = EditMode && AllowedToUpdate,
                AllowSwitchEditMode = AllowedToUpdate
            };
        }

        private void DeviceTypeSaved(DeviceType deviceType)
        {
            View.RefreshGrid();
        }

        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModusChanged);
        }

        private void UnregisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModusChanged);
        }

        private void EditModusChanged(bool isEnabled)
        {
            UpdateViewButtons();
        }

        private void UpdateViewButtons()
        {
            // Example: no selection and only AddDeviceTypes gives update false, add true, delete
            // false. The flag is then false, so the ribbon edit button is enabled, it is checked
            // when EditMode is on, Add follows EditMode, and Delete stays disabled.
            bool isNotUpdateOrAddOrDeleteAllowed = (AllowedToUpdate || AllowedToAdd || AllowedToDelete) == false;

            View.CheckEditModeButton(EditMode && !isNotUpdateOrAddOrDeleteAllowed);
            View.EnableRibbonButtonEditMode(!isNotUpdateOrAddOrDeleteAllowed);

            View.EnableAddButton(EditMode && AllowedToAdd);
            View.EnableDeleteButton(EditMode && AllowedToDelete);
            // Depends only on a selection, not on edit mode or permissions.
            View.EnableShowDeviceTypeDetailsButton(View.SelectedDeviceType != null);
        }

        private void DeviceTypeAdded(DeviceType deviceType)
        {
            // Unsubscribes itself on the first save, so further saves in the same publish call do
            // not add the type again. The caller's own Unsubscribe covers the case where nothing
            // was saved.
            _eventAggregator.GetEvent<DeviceTypeSavedEvent>().Unsubscribe(DeviceTypeAdded);

            View.DeviceTypes.Add(deviceType);
            View.MoveToDeviceType(deviceType);
        }
    }
}
