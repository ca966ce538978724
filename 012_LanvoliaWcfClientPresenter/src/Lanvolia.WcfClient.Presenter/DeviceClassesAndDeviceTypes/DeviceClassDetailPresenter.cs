/*
 * Shows one device class for viewing or editing. OnViewLoaded puts a clone of the parameter's
 * device class into the view, and the view reports edits through MarkDataAsChanged. SaveChanges
 * sends the clone to the device service, copies the result back onto the original instance and
 * publishes DeviceClassSavedEvent. Every state change ends in UpdateViewButtons, which sets the
 * save, edit-mode and grid states from DataChanged and the two edit-mode flags.
 */
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.DeviceClassesAndDeviceTypes
{
    public class DeviceClassDetailPresenter : SessionPresenter<IDeviceClassDetailView>, IDeviceClassDetailPresenter
    {
        private readonly IDeviceService _deviceService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Whether the grid is editable; it starts from the parameter and changes later through
        /// ChangeEditMode.
        /// </summary>
        private bool _editMode;
        /// <summary>
        /// Fixed at load. It only enables or disables the edit-mode button and does not stop
        /// ChangeEditMode.
        /// </summary>
        private bool _allowSwitchEditMode;
        /// <summary>
        /// The caller's instance. The view never edits it directly; it only receives saved values
        /// through CloneTo.
        /// </summary>
        private DeviceClass _originalDeviceClass;

        public DeviceClassDetailPresenter(IApplicationContextProvider applicationContextProvider, IDeviceService deviceService, IEventAggregator eventAggregator, IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
            _deviceService = deviceService;
            _eventAggregator = eventAggregator;
        }

        public bool DataChanged { get; set; }

        public override void OnViewLoaded()
        {
            var parameter = Parameter as DeviceClassDetailParameter;

            // When Parameter is missing or of another type, both flags stay false, so the
            // edit-mode toggle and grid editing stay off.
            if (parameter != null)
            {
                _originalDeviceClass = parameter.DeviceClass;
                View.DeviceClass = _originalDeviceClass.GetClone();
                _editMode = parameter.EditMode;
                _allowSwitchEditMode = parameter.AllowSwitchEditMode;
            }

            base.OnViewLoaded();
            UpdateViewButtons();
        }

        public void SaveChanges()
        {
            // The service's return value replaces the view's object, so the view shows what the
            // service returned rather than what was sent.
            View.DeviceClass = _deviceService.SaveDeviceClass(View.DeviceClass);
            View.DeviceClass.CloneTo(_originalDeviceClass);
            View.InvokeContextualItemChangedEvent();

            // Subscribers get the original instance, which already carries the saved values at
            // this point.
            _eventAggregator.GetEvent<DeviceClassSavedEvent>().Publish(_originalDeviceClass);

            // The flag is cleared before UpdateViewButtons, so the save buttons stay disabled
            // until the next MarkDataAsChanged.
            DataChanged = false;
            UpdateViewButtons();
        }

        public void CloseView()
        {
            View.Close();
        }

        public void ChangeEditMode(bool enable)
        {
            _editMode = enable;
            UpdateViewButtons();
        }

        public void MarkDataAsChanged()
        {
            DataChanged = true;
            UpdateViewButtons();
        }

        private void UpdateViewButtons()
        {
            View.EnableSaveButtons(DataChanged);
            View.CheckEditModeButton(_editMode);
            View.EnableEditModeButton(_allowSwitchEditMode);
            View.EnableGridEditMode(_editMode);
        }
    }
}
