/*
 * Shows the change history of either a device or a universal approval as a list of ComposedDevice
 * snapshots. OnViewLoaded takes the id and the kind from a
 * DeviceOrUniversalApprovalHistoryParameter, and LoadHistory asks the matching service for the
 * history. Selecting a row stores that snapshot, enables the detail button and raises the view's
 * contextual selection event. The detail actions then open read-only shells for the stored
 * snapshot.
 */
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;
using System.Linq;

namespace Lanvolia.WcfClient.Presenter.Devices
{
    public class DeviceOrUniversalApprovalChangesPresenter : SessionPresenter<IDeviceOrUniversalApprovalChangesView>, IDeviceOrUniversalApprovalChangesPresenter
    {
        private readonly IDeviceService _deviceService;
        private readonly IUniversalApprovalService _universalApprovalService;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Snapshot of the row last reported by SelectedDeviceRowChanged. Both detail methods
        /// dereference it, so a row must have been selected first.
        /// </summary>
        private ComposedDevice _selectedDeviceAtHistory;
        /// <summary>
        /// Id whose history is loaded. It stays null when no history parameter was supplied, and
        /// LoadHistory then does nothing.
        /// </summary>
        private int? _deviceId;

        public DeviceOrUniversalApprovalChangesPresenter(
            IApplicationContextProvider applicationContextProvider,
            IDeviceService deviceService,
            IShowMessage showMessage,
            IUniversalApprovalService universalApprovalService,
            IEventAggregator eventAggregator)
            : base(applicationContextProvider, showMessage)
        {
            _deviceService = deviceService;
            _universalApprovalService = universalApprovalService;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Selects which service LoadHistory queries. It is taken from the parameter on load.
        /// </summary>
        public bool IsUniversalApproval { get; set; }

        public void ShowDeviceDetailShell()
        {
            // Snapshots without an Id are ignored, so no shell is requested for them.
            if (!_selectedDeviceAtHistory.Id.HasValue)
            {
                return;
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.DeviceDetailShell,
                    Parameter = new DeviceDetailHistoryParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        ComposedDevice = _selectedDeviceAtHistory,
                        ReadOnly = true,
                        IsNewDevice = false
                    },
                });
        }

        public void ShowUniversalApprovalDetailShell()
        {
            if (!_selectedDeviceAtHistory.Id.HasValue)
            {
                return;
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.DeviceOrUniversalApprovalHistoryShell,
                    Parameter = new UniversalApprovalHistoryParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        UniversalApproval = _selectedDeviceAtHistory as UniversalApproval,
                        HistoryUniversalApproval = _selectedDeviceAtHistory as UniversalApproval
                    },
                });
        }

        public void SelectedDeviceRowChanged(ComposedDevice device)
        {
            _selectedDeviceAtHistory = device;

            // Only enables or disables the detail button. No data is reloaded on selection.
            SetViewButtons();
            View.InvokeSelectedContextualItemChangedEvent();
        }

        public void HideUnchangedColumns()
        {
            View.HideUnchangedColumns();
        }

        public void ShowAllColumns()
        {
            View.ShowAllColumns();
        }

        public void Close()
        {
            View.Close();
        }

        public override void OnViewLoaded()
        {
            var historyParameter = Parameter as DeviceOrUniversalApprovalHistoryParameter;

            if (historyParameter != null)
            {
                // The id and the kind must be set before LoadHistory, which reads both.
                _deviceId = historyParameter.DeviceId;
                IsUniversalApproval = historyParameter.IsUniversalApproval;

                LoadHistory();
            }

            base.OnViewLoaded();
        }

        private void SetViewButtons()
        {
            View.EnableShowDeviceDetailsButton(_selectedDeviceAtHistory != null);
        }

        private void LoadHistory()
        {
            if (!_deviceId.HasValue)
            {
                return;
            }

            IList<DeviceOrUniversalApprovalHistoryEntry> history;

            if (IsUniversalApproval)
            {
                // The flag is set only in this branch; the device branch leaves the view's own
                // default.
                View.IsUniversalApprovalHistory = true;
                history = _universalApprovalService.GetHistoryForUniversalApproval(_deviceId.Value);

                // Cast turns each entry's universal approval into a ComposedDevice, so both
                // branches fill the same View.Devices list type.
                View.Devices = history.Select(e => e.UniversalApproval).Cast<ComposedDevice>().ToList();
            }
            else
            {
                var devicsHistory = _deviceService.GetDeviceHistoryByDeviceId(_deviceId.Value);
                View.Devices = devicsHistory.Select(e => e.ComposedDevice).ToList();
            }
        }
    }
}
