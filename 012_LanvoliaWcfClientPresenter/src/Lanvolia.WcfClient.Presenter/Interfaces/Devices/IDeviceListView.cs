using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// IDeviceListView Contract
    /// </summary>
    public interface IDeviceListView : Interfaces.General.IView
    {
        IList<DeviceList> DeviceLists { get; set; }

        IList<ComposedDevice> Devices { get; set; }

        /// <summary>
        /// Get-only and plural, so several devices can be selected at once.
        /// </summary>
        IList<ComposedDevice> SelectedDevices { get; }

        void EnableAddButton(bool value);

        /// <summary>
        /// Sets the ribbon button check tag for edit mode
        /// </summary>
        /// <param name="value">The value to set.</param>
        void CheckRibbonButtonEditMode(bool value);

        void EnableDeleteButton(bool value);

        void EnableRibbonButtonEditMode(bool value);

        /// <summary>
        /// Moves the grid position to the given device list.
        /// </summary>
        void MoveToDeviceList(DeviceList value);

        /// <summary>
        /// Asks, if the device list should really be removed.
        /// </summary>
        /// <param name="deviceListName">Name of the device list.</param>
        /// <returns>True, if the device list should really be removed; else false</returns>
        bool AskIfDeviceListShouldReallyBeDeleted(string deviceListName);

        void EnableShowDetailsButton(bool enable);

        void EnableCopyDeviceButton(bool enable);

        void RefreshDeviceListGrid();
    }
}
