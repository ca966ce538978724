using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// IDeviceOrUniversalApprovalChangesView Contract
    /// </summary>
    public interface IDeviceOrUniversalApprovalChangesView : Interfaces.General.IView
    {
        IList<ComposedDevice> Devices { get; set; }

        List<DeviceOrUniversalApprovalHistoryEntry> HistoryEntries { get; set; }

        /// <summary>
        /// The view's own copy of the device-or-universal switch. It is kept next to the
        /// presenter's IsUniversalApproval.
        /// </summary>
        bool IsUniversalApprovalHistory { get; set; }

        void Close();

        /// <summary>
        /// Hides the columns whose values haven't changed
        /// </summary>
        void HideUnchangedColumns();

        void EnableShowDeviceDetailsButton(bool enable);

        /// <summary>
        /// Shows all columns
        /// </summary>
        void ShowAllColumns();

        /// <summary>
        /// Raises the view's event for the selected contextual item so that its subscribers are
        /// notified.
        /// </summary>
        void InvokeSelectedContextualItemChangedEvent();

        /// <summary>
        /// Switches the view to the devices grid.
        /// </summary>
        void SetGridToDevicesGrid();
    }
}
