/*
 * Declares a grid view of plain Device items. It reports all rows and the selected ones, says
 * whether it shows composed devices, and offers one enable toggle per ribbon action plus a
 * refresh.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface IDevicesGridView : IView
    {
        /// <summary>
        /// Both lists have getters only. SelectedDevices holds the current selection and Devices
        /// holds every row in the grid.
        /// </summary>
        IList<Device> SelectedDevices { get; }
        IList<Device> Devices { get; }
        bool IsComposedDevicesGrid { get; }
        void EnableComparablesButton(bool enable);
        void EnableDeviceDetailViewButton(bool enable);
        void EnableShowLogbookButton(bool enable);
        void EnableMassEditButton(bool enable);
        void EnableRequestDeviceForMflTaskButton(bool enable);
        void EnableRequestDeviceForProjectTaskButton(bool enable);
        void EnableShowDeviceHistoryButton(bool enable);
        void EnableShowNavigationButton(bool enable);
        void EnableShowPredecessorOrSuccessorDeviceButton(bool enable);
        void EnableShowResponsibleManufacturerUsersButton(bool enable);
        void EnableShowRtfDataForAllLinkedItemsButton(bool enable);
        void EnableTaskDeviceTaskButton(bool enable);
        void RefreshGrid();
        void EnableManufacturerDetailsButton(bool value);
        /// <summary>
        /// Returns a separate list from Devices. Which items count as valid, and in what order they
        /// come, is left to the implementation.
        /// </summary>
        IList<Device> GetValidDevicesInCorrectOrder();
        void EnableAddDeviceButton(bool enable);
        void EnableAddDeviceGroupButton(bool enable);
        void EnableShowAccompanyingDevicesButton(bool enable);
        void EnableAddLogbookEntriesButton(bool enable);
    }
}
