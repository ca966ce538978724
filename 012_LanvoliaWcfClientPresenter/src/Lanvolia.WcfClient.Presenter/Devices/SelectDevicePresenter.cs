/*
 * Runs a device-picker dialog. OnViewLoaded reads a SelectDeviceParameter and copies its allowed
 * statuses, allowed kinds, manufacturer rankings and not-selectable devices into fields. It then
 * loads manufacturers, and it may also load devices for a node or for a single fixed manufacturer.
 * Searches by manufacturer, by Lanvolia ids or across all devices each pass their result through
 * FilterDevices before assigning it to the view. The OK handler writes the selection back to the
 * parameter, may publish DevicesSelectedEvent, and closes the shell.
 */
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Microsoft.Practices.Prism.Modularity;
using System.Collections.Generic;
using System.Linq;

namespace Lanvolia.WcfClient.Presenter.Devices
{

    public class SelectDevicePresenter : SessionPresenter<ISelectDeviceView>, ISelectDevicePresenter
    {
        public SelectDevicePresenter(IApplicationContextProvider applicationContextProvider, IQueryDevicesService queryDevicesService, IManufacturerService manufacturerService, IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _queryDevicesService = queryDevicesService;
            _manufacturerService = manufacturerService;
        }

        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IQueryDevicesService _queryDevicesService;
        private readonly IManufacturerService _manufacturerService;
        /// <summary>
        /// For each of these three lists, null or empty means no restriction, both in FilterDevices
        /// and in LoadAllowedManufacturers.
        /// </summary>
        private List<ManufacturerRanking> _allowedManufacturerRankings;
        private List<DeviceStatus> _allowedDeviceStatus;
        private List<KindOfDevice> _allowedKindsOfDevice;
        public void SearchDevices()
        {
            LoadDevicesForManufacturer();
            View.UpdateDevicesFilterToShowAllFoundDevices();
        }

        public void SearchByLanvoliaId()
        {
            // The search uses the data language from the current user's custom configuration
            // together with the ids typed into the view.
            var devices = _queryDevicesService.SearchForDevicesLanvoliaIDs(_applicationContextProvider.User.ConfigData.Custom.DataLanguage, View.LanvoliaIds);
            FilterDevices(devices);
            View.Devices = devices;
            View.UpdateDevicesFilterToShowAllFoundDevices();
        }

        public void ShowAllDevices()
        {
            LoadAllDevices();
        }

        /// <summary>
        /// Starts empty, so every device is selectable until the parameter supplies a list. Devices
        /// are matched by Id, not by reference.
        /// </summary>
        private IList<Device> _notSelectableDevices = new List<Device>();

        public bool IsDeviceSelectable(ComposedDevice device)
        {
            // All over an empty list returns true, so any device is selectable when no exclusions
            // are set.
            return _notSelectableDevices.All(x => x.Id != device.Id);
        }

        public void OkButtonClicked()
        {
            var selectedDevice = View.SelectedDevice;
            // The selection is stored on the parameter object so that the code which opened the
            // dialog can read it after the shell closes.
            if (Parameter is SelectDeviceParameter)
            {
                (Parameter as SelectDeviceParameter).SelectedDevices = View.SelectedDevices;
            }

            // The event is published only when the single SelectedDevice exists and has an Id, but
            // its payload is the whole SelectedDevices list. The shell closes in every case.
            if (selectedDevice != null)
            {
                if (selectedDevice.Id != null)
                {
                    SessionEventAggregator.GetEvent<DevicesSelectedEvent>().Publish(View.SelectedDevices);
                }
            }

            View.CloseShell();
        }

        public void CancelButtonClicked()
        {
            View.CloseShell();
        }

        public void SelectedDeviceChanged()
        {
            // Saving is enabled only for a non-empty selection in which no device shares an Id
            // with a not-selectable device. For example, choosing two devices, one of which is
            // excluded, disables the button.
            var hasSelection = View.SelectedDevices.Count > 0;
            var allOkSelected = View.SelectedDevices.All(d1 => _notSelectableDevices.All(d2 => d1.Id != d2.Id));
            View.EnableSaveAndCloseButton(hasSelection && allOkSelected);
        }

        public override void OnViewLoaded()
        {
            var parameter = Parameter as SelectDeviceParameter;
            View.Parameter = parameter;
            // Sets the initial button state from the view's current selection. This happens before
            // the parameter's exclusion list is copied below.
            SelectedDeviceChanged();
            if (parameter != null)
            {
                _allowedManufacturerRankings = parameter.AllowedManufacturerRankings;
                _allowedDeviceStatus = parameter.AllowedDeviceStatus;
                _allowedKindsOfDevice = parameter.AllowedKindsOfDevice;
                View.SetKindOfDeviceFilterByAllowedKindOfDevices(_allowedKindsOfDevice);
                View.SetStatusFilterByAllowedStatuses(_allowedDeviceStatus);
                if (parameter.NotSelectableDevices != null)
                {
                    _notSelectableDevices = parameter.NotSelectableDevices;
                }

                // Devices linked to the node are shown directly. The out list of nodes is
                // discarded, and this list does not pass through FilterDevices.
                if (parameter.NodeId != null)
                {

                    List<Node> nodes;
                    View.Devices = _queryDevicesService.GetDevicesForNode((int)parameter.NodeId, out nodes);
                }
                // If a single manufacturer name is given, this also loads that manufacturer's
                // devices, replacing any node devices assigned above.
                LoadAllowedManufacturers(parameter.SingleManufacturerName);
                View.ShellSelectionMode = parameter.GridSelectionMode;
            }

            base.OnViewLoaded();
        }

        /// <summary>
        /// Removes devices from the given list in place. A device goes if its status is outside a
        /// non-empty allowed-status list, or if its kind is outside a non-empty allowed-kind list.
        /// The deviceExists flag keeps a device that already failed the status check from being
        /// added a second time.
        /// </summary>
        private void FilterDevices(List<ComposedDevice> devices)
        {
            var devicesToRemove = new List<ComposedDevice>();
            foreach (var device in devices)
            {
                bool deviceExists = false;
                if (_allowedDeviceStatus != null && _allowedDeviceStatus.Count > 0)
                {
                    if (!_allowedDeviceStatus.Contains(device.DeviceStatus))
                    {
                        devicesToRemove.Add(device);
                        deviceExists = true;
                    } 
                }
                if (_allowedKindsOfDevice != null && _allowedKindsOfDevice.Count > 0)
                {
                    // For example, with allowed statuses {A} and kinds {K}, a device with status B
                    // and kind L is added once by the status check and skipped here.
                    if (!_allowedKindsOfDevice.Contains(device.KindOfDevice) && deviceExists == false)
                    {
                        devicesToRemove.Add(device);   
                    }
                }
            }

            // Removal happens after the loop, because changing a List<T> while enumerating it with
            // foreach throws InvalidOperationException.
            foreach (var device in devicesToRemove)
            {
                devices.Remove(device);
            }
        }

        private void LoadAllowedManufacturers(string manufacturerName)
        {
            if (!string.IsNullOrEmpty(manufacturerName))
            {
                // The Id comes from View.Parameter, which OnViewLoaded sets before calling this
                // method.
                var manu = new Manufacturer { ManufacturerName = manufacturerName, Id = (View.Parameter as SelectDeviceParameter).SingleManufacturerId };
                View.SetManufacturers(new List<Manufacturer> { manu });
                // These four calls lock the dialog to the one manufacturer by disabling every
                // other way to load devices.
                View.DisableSearchButton();
                View.DisableShowAllDevicesCheckbox();
                View.DisableManufacturerCombo();
                View.HideSearchForLanvoliaIdRibbonGroup();
                // Reads View.SelectedManufacturer rather than the manu object, so it depends on
                // the view selecting the manufacturer list it was just given.
                LoadDevicesForManufacturer();
            }
            else
            {
                if (_allowedManufacturerRankings == null || _allowedManufacturerRankings.Count == 0)
                {
                    View.SetManufacturers(_manufacturerService.GetAllManufacturersFromCache());
                }
                else
                {
                    View.SetManufacturers(_manufacturerService.GetManufacturersByRanking(_allowedManufacturerRankings));
                }
            }
        }        

        private void LoadDevicesForManufacturer()
        {
            // Without a manufacturer that has an Id, the method returns and the device list the
            // view currently shows is left unchanged.
            if (View.SelectedManufacturer == null || View.SelectedManufacturer.Id == null)
            {
                return;
            }

            // The service result is copied into a new List, so FilterDevices removes items only
            // from this copy.
            var deviceList = new List<ComposedDevice>(_queryDevicesService.GetDevicesByManufacturerId((int)View.SelectedManufacturer.Id));
            FilterDevices(deviceList);
            View.Devices = deviceList;
        }

        private void LoadAllDevices()
        {
            var deviceList = new List<ComposedDevice>(_queryDevicesService.GetAllDevices());
            FilterDevices(deviceList);
            View.Devices = deviceList;
        }        
    }
}
