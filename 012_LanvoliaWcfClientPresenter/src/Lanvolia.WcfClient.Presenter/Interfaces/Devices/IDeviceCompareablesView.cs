/*
 * Declares the device comparables view: grids of comparable groups and devices with their current
 * selections, enable switches for each command button, and yes/no prompts the presenter can use
 * before deleting.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// IDeviceCompareablesView Contract
    /// </summary>
    public interface IDeviceCompareablesView : Interfaces.General.IView
    {
        IList<DeviceComparableGroup> ComparableGroups { get; set; }

        IList<Device> Devices { get; set; }

        DeviceComparableGroup SelectedComparableGroup { get; set; }

        Device SelectedDevice { get; set; }

        /// <summary>
        /// Sets the ribbon button check tag for grid data change capability
        /// </summary>
        /// <param name="isChecked">The value to set.</param>
        void CheckRibbonButtonEditMode(bool isChecked);

        void EnableEditButton(bool enable);

        void SetGivenDevice(Device device);

        void RefreshComparableGroupsGrid();

        void EnableDeleteComparableGroupButton(bool enable);

        void EnableAddComparableButton(bool enable);

        void EnableAddDevicesToDeviceCompareableGroupButton(bool enable);

        void EnableDeviceDetailsButton(bool enable);

        void EnableRemoveDeviceButton(bool enable);

        void EnableAddSelectedDeviceButton(bool enable);

        void EnablePasteButton(bool enable);
        void EnableCopyButton(bool enable);
        /// <summary>
        /// Returns the user's answer to a delete prompt that names one group.
        /// </summary>
        bool AskIfComparableGroupShouldReallyBeDeleted(string comparableGroupName);
        /// <summary>
        /// Takes a list of group names, so a single prompt can name several groups.
        /// </summary>
        bool AskIfDeviceShouldReallyBeDeletedFromGroup(List<string> comparableGroupNames);
        /// <summary>
        /// This member and the next return display text that the view supplies to the presenter.
        /// </summary>
        string GetSaveDevicesComparablesFormCaption();
        string GetDevicesComparablesResourceName();
        void RefreshDeviceGrid();
        /// <summary>
        /// Moves the grid position to the given group.
        /// </summary>
        void MoveToDeviceCompareableGroup(DeviceComparableGroup deviceComparableGroup);
    }
}
