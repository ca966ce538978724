/*
 * Shows one device type for viewing or editing and offers the application's languages to the view.
 * OnViewLoaded gives the view a clone of the parameter's device type. The view reports edits
 * through MarkDataAsChanged, and SaveChanges stores the clone through the device service, copies
 * the result onto the original instance and publishes DeviceTypeSavedEvent. UpdateViewButtons
 * derives the save buttons from DataChanged, and the edit-mode button and grid from the two
 * edit-mode flags.
 */
using System.Collections.Generic;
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
    public class DeviceTypeDetailPresenter : SessionPresenter<IDeviceTypeDetailView>, IDeviceTypeDetailPresenter
    {
        /// <summary>
        /// Kept only to serve GetAvailableLanguages; the base class also receives it.
        /// </summary>
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IDeviceService _deviceService;
        private readonly IEventAggregator _eventAggregator;
        private bool _editMode;
        private bool _allowSwitchEditMode;
        /// <summary>
        /// The instance passed in by the caller. After a save, CloneTo writes onto it, so any
        /// holder of that reference sees the saved values.
        /// </summary>
        private DeviceType _originalDeviceType;

        public DeviceTypeDetailPresenter(IApplicationContextProvider applicationContextProvider, IDeviceService deviceService, IEventAggregator eventAggregator, IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _deviceService = deviceService;
            _eventAggregator = eventAggregator;
        }

        public bool DataChanged { get; set; }

        public override void OnViewLoaded()
        {
            var parameter = Parameter as DeviceTypeDetailParameter;
            
            // Without a DeviceTypeDetailParameter the view gets no device type, and edit mode and
            // switching both stay off.
            if (parameter != null)
            {
                _originalDeviceType = parameter.DeviceType;
                View.DeviceType = _originalDeviceType.GetClone();
                _editMode = parameter.EditMode;
                _allowSwitchEditMode = parameter.AllowSwitchEditMode;
            }

            base.OnViewLoaded();
            UpdateViewButtons();
        }

        public void SaveChanges()
        {
            View.DeviceType = _deviceService.SaveDeviceType(View.DeviceType);
            View.DeviceType.CloneTo(_originalDeviceType);
            // Subscribers get View.DeviceType, the object returned by the service, not
            // _originalDeviceType.
            _eventAggregator.GetEvent<DeviceTypeSavedEvent>().Publish(View.DeviceType);

            DataChanged = false;

            UpdateViewButtons();
            // Raised only after the buttons have been refreshed.
            View.InvokeContextualItemChangedEvent();
        }

        public IEnumerable<Lanvolia.WcfClient.Common.Entities.Language.Language> GetAvailableLanguages()
        {
            // Returns the provider's Languages unfiltered.
            return _applicationContextProvider.Languages;
        }

        public void MarkDataAsChanged()
        {
            DataChanged = true;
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

        private void UpdateViewButtons()
        {
            // Save buttons follow DataChanged alone. If edits are pending and edit mode is
            // switched off, the save buttons stay enabled.
            View.EnableSaveButtons(DataChanged);
            View.CheckEditModeButton(_editMode);
            View.EnableEditModeButton(_allowSwitchEditMode);
            View.EnableGridEditMode(_editMode);
        }
    }
}
