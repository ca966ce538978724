/*
 * Shows the devices of the manufacturer currently selected in the session and lets the user copy
 * or drag the selected ones. The first manufacturer comes from the ManufacturerDetailParameter on
 * load. After that the presenter follows ManufacturerSelectedEvent and EditModeChangedEvent on the
 * session event aggregator; it subscribes on load and unsubscribes on cleanup. Manufacturer,
 * edit-mode and row-selection changes all end in UpdateViewButtons, which derives the ribbon and
 * copy button states from the manufacturer's device permissions. Copy and drag both wrap the
 * view's selected devices in a DevicesClipboard.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Manufacturers;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers;

namespace Lanvolia.WcfClient.Presenter.Manufacturers
{
    internal class ManufacturerDevicesPresenter : SessionPresenter<IManufacturerDevicesView>, IManufacturerDevicesPresenter
	{
        private readonly IQueryDevicesService _queryDevicesService;
        private readonly IClipboard _clipboard;
		private readonly IDragDrop _dragDrop;

		/// <summary>
		/// Null until a manufacturer arrives; UpdateViewButtons treats null as having no device
		/// rights.
		/// </summary>
		private Manufacturer _currentManufacturer;

	    public ManufacturerDevicesPresenter(IQueryDevicesService queryDevicesService, IApplicationContextProvider applicationContextProvider, 
            IClipboard clipboard, IDragDrop dragDrop, IShowMessage showMessage) : base(applicationContextProvider, showMessage)
		{
	        _queryDevicesService = queryDevicesService;
            _clipboard = clipboard;
			_dragDrop = dragDrop;
		}

	    public void ChangeEditMode(bool enable)
		{
			SetEditModeAndSendEditModeChangedEvent(enable);
		}

		public override void OnViewLoaded()
		{
		    // Subscribing first lets later selections in the session reach this view;
		    // OnViewCleanup must undo this with UnregisterEvents.
		    RegisterEvents();

		    var parameter = Parameter as ManufacturerDetailParameter;

		    // Without a manufacturer the device list is left as it is, and the button update below
		    // disables the edit button.
		    if (parameter?.Manufacturer != null)
		    {
		        SelectedManufacturerChanged(parameter.Manufacturer);
		    }

		    UpdateViewButtons();

            base.OnViewLoaded();
		}

		public override void OnViewCleanup()
		{
		    UnregisterEvents();
            base.OnViewCleanup();
		}

        public void SelectedDeviceRowChanged()
        {
            UpdateViewButtons();
        }

	    public void CopySelectedDevices()
	    {
		    var clipboard = GetDevicesForClipboard();
            if (clipboard != null)
            {
				_clipboard.Copy(clipboard);
            }
	    }

	    /// <summary>
	    /// The drag forbids moving, and it carries the same clipboard content that copying
	    /// produces.
	    /// </summary>
	    public void StartDragDropAction()
	    {
			_dragDrop.IsAllowedToMove = false;
			_dragDrop.Drag(GetDevicesForClipboard(), null);
        }

        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<ManufacturerSelectedEvent>().Subscribe(SelectedManufacturerChanged);
        }

        private void UnregisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<ManufacturerSelectedEvent>().Unsubscribe(SelectedManufacturerChanged);
        }

        /// <summary>
        /// Returns null for a null or empty selection so that CopySelectedDevices can skip the
        /// copy; otherwise the clipboard holds the view's selected devices.
        /// </summary>
        private DevicesClipboard GetDevicesForClipboard()
        {
	        if (View.SelectedDevices == null || View.SelectedDevices.Count <= 0)
	        {
		        return null;
	        }

	        var clipboard = new DevicesClipboard
			{
				ComposedDevices = View.SelectedDevices
			};

	        return clipboard;
        }

        private void EditModusChanged(bool value)
        {
            UpdateViewButtons();
        }
		
        private void SelectedManufacturerChanged(Manufacturer manufacturer)
        {
            _currentManufacturer = manufacturer;

            // ?? binds tighter than ?:, so a null manufacturer or one without an Id yields false
            // and the view gets an empty list without calling the service.
            View.DeviceList = manufacturer?.Id.HasValue ?? false ? _queryDevicesService.GetDevicesByManufacturerId(manufacturer.Id.Value) : new List<ComposedDevice>();
            
            UpdateViewButtons();
        }

		private void UpdateViewButtons()
        {
            // Any one of the update, delete or add device permissions is enough. For example, with
            // only AddDevice granted the edit button is enabled, and it shows as pressed only
            // while EditMode is true.
            var selectedManufacturerHasRights = _currentManufacturer != null && (_currentManufacturer.HasPermission(ManufacturerPermissionFunction.UpdateDevice) ||
                                            _currentManufacturer.HasPermission(ManufacturerPermissionFunction.DeleteDevice) ||
                                            _currentManufacturer.HasPermission(ManufacturerPermissionFunction.AddDevice));

            View.CheckRibbonButtonEditMode(EditMode && selectedManufacturerHasRights);
            View.EnableRibbonButtonEditMode(selectedManufacturerHasRights);
            // Copying is offered as soon as at least one device row is selected.
            View.SetCopyDevicesButton(View.SelectedDevices.Count > 0);
        }
	}
}
