using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// IDeviceListPresenter Contract
    /// </summary>
    public interface IDeviceListPresenter : IPresenter<IDeviceListView>
    {
        /// <summary>
        /// Adds the new device list entity to the device list grid.
        /// </summary>
        void AddDeviceListAndStoreCurrentApprovedDevice();

        /// <summary>
        /// Events the ribbon button edit mode eventhandler for placing/removing check mark for edit mode
        /// </summary>
        /// <param name="b">if set to <c>true</c> [b].</param>
        void ChangeEditMode(bool b);

        /// <summary>
        /// Removes the selected device list after verification, is the device list is allowed to be deleted.
        /// </summary>
        void DeleteDeviceList();

        /// <summary>
        /// Events the getting level symbol for visualisation
        /// </summary>
        /// <param name="item">the item for level check</param>
        /// <returns>level information</returns>
        LevelIndicator GetLevelIndicator(DeviceList item);

        /// <summary>
        /// Changes the selected device list, and initializes the device editing in the dependend children containers
        /// </summary>
        void SelectedDeviceListChanged(DeviceList deviceList);

        /// <summary>
        /// Shows the device nodes detail shell.
        /// </summary>
        void ShowDeviceListDetailShell();

        /// <summary>
        /// Works on the devices currently selected in the view's SelectedDevices list.
        /// </summary>
        void CopySelectedDevices();

        /// <summary>
        /// Starts a drag of the same selection that CopySelectedDevices uses.
        /// </summary>
        void StartDragDropAction();

        /// <summary>
        /// Takes no argument, unlike SelectedDeviceListChanged. The selection is available from the
        /// view's SelectedDevices.
        /// </summary>
        void SelectedDeviceChanged();
    }
}
