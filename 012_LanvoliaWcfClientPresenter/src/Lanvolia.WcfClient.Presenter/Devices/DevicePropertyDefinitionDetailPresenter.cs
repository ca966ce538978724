/*
 * Edits one device property definition. OnViewLoaded reads a
 * DevicePropertyDefinitionDetailParameter, keeps the instance it carries as the original, and
 * gives the view a clone to edit. Calls from the view, MarkDataAsChanged and ChangeEditMode,
 * change a flag and then refresh the buttons through UpdateViewButtons. SaveChanges sends the
 * edited clone to the device service, copies the returned object back into the original instance,
 * and publishes that original with DevicePropertyDefinitionSavedEvent.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Devices
{
    /// <summary>
    /// see <see cref="SessionPresenter{T}"/>
    /// </summary>
    public class DevicePropertyDefinitionDetailPresenter : SessionPresenter<IDevicePropertyDefinitionDetailView>, IDevicePropertyDefinitionDetailPresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IDeviceService _deviceService;
        private readonly IEventAggregator _eventAggregator;

        // ReSharper disable once RedundantDefaultFieldInitializer
        private bool _editMode = false;

        private bool _allowSwitchEditMode = false;

        /// <summary>
        /// Instance received from the caller's parameter. It is never replaced, only overwritten in
        /// place by CloneTo on save, while the view edits a separate clone until then.
        /// </summary>
        private DevicePropertyDefinition _originalDevicePropertyDefinition;

        /// <summary>
        /// Initializes a new instance of the <see cref="DevicePropertyDefinitionDetailPresenter"/> class.
        /// see <see cref="IDevicePropertyDefinitionDetailPresenter"/>
        /// </summary>
        public DevicePropertyDefinitionDetailPresenter(IApplicationContextProvider applicationContextProvider, IDeviceService deviceService, IEventAggregator eventAggregator, IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
            this._applicationContextProvider = applicationContextProvider;
            this._deviceService = deviceService;
            this._eventAggregator = eventAggregator;
        }

        public bool DataChanged { get; set; }

        public override void OnViewLoaded()
        {
            // If the parameter is missing or of another type, the flags keep their defaults (edit
            // mode off, switching not allowed), the view gets no definition, and the buttons are
            // still refreshed.
            var param = this.Parameter as DevicePropertyDefinitionDetailParameter;

            if (param != null)
            {
                this.View.Parameter = param;
                this._originalDevicePropertyDefinition = param.DevicePropertyDefinition;
                this._editMode = param.EditMode;
                this._allowSwitchEditMode = param.AllowSwitchEditMode;
                // The view works on a clone, so unsaved edits never touch the original.
                this.View.DevicePropertyDefinition = this._originalDevicePropertyDefinition.GetClone();
            }

            base.OnViewLoaded();
            this.UpdateViewButtons();
        }

        public void SaveChanges()
        {
            // The service's return value replaces the view's object first, so the values copied
            // into the original are the ones the service returned.
            this.View.DevicePropertyDefinition = this._deviceService.SaveDevicePropertyDefinition(this.View.DevicePropertyDefinition);
            this.View.DevicePropertyDefinition.CloneTo(this._originalDevicePropertyDefinition);
            // The original instance is published, not the view's copy.
            this._eventAggregator.GetEvent<DevicePropertyDefinitionSavedEvent>().Publish(this._originalDevicePropertyDefinition);
            // Clearing the flag before UpdateViewButtons disables the save buttons until the next
            // MarkDataAsChanged.
            this.DataChanged = false;
            this.UpdateViewButtons();

            this.View.InvokeContextualItemChangedEvent();
        }

        public IEnumerable<Language> GetAvailableLanguages()
        {
            return this._applicationContextProvider.Languages;
        }

        public void MarkDataAsChanged()
        {
            this.DataChanged = true;
            this.UpdateViewButtons();
        }

        public void CloseView()
        {
            this.View.Close();
        }

        public void ChangeEditMode(bool enable)
        {
            this._editMode = enable;
            this.UpdateViewButtons();
        }

        private void UpdateViewButtons()
        {
            // Save buttons follow DataChanged. The edit-mode toggle is checked from _editMode but
            // only enabled when switching is allowed. Grid editing follows _editMode.
            View.EnableSaveButtons(this.DataChanged);
            View.CheckEditModeButton(this._editMode);
            View.EnableEditModeButton(this._allowSwitchEditMode);
            View.EnableGridEditMode(this._editMode);
        }
    }
}
