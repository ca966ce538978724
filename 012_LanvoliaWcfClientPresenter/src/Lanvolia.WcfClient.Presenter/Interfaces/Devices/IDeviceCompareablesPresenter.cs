/*
 * Contract for the presenter behind the device comparables screen, which manages comparable groups
 * and the devices in them. Besides commands to add, delete and show group details, it handles
 * moving devices by copy, paste and drag-and-drop, with a DevicesClipboard as the payload.
 */
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// IDeviceCompareablesPresenter Contract
    /// </summary>
    public interface IDeviceCompareablesPresenter : IPresenter<IDeviceCompareablesView>
    {                
        Device SelectedDevice { get;}

        DevicesClipboard DragDropContent { get; }

        bool DevicesAreFromDevicesCart { get; }

        void AddDevicesToDeviceComparableGroup();

        void ChangeEditMode(bool enable);

        void DeleteComparableGroup(DeviceComparableGroup group);

        void DeleteDeviceFromGroup(Device device, DeviceComparableGroup group);

        void SaveDeviceInGroup(Device device, DeviceComparableGroup group);

        void SelectedComparableGroupChanged(DeviceComparableGroup group);

        void ShowAllComparableGroups();

        void AddDeviceCompareableGroup();

        void ShowDetailViewForDeviceCompareableGroup(DeviceComparableGroup group);

        void ShowDeviceDetailShell();

        void StartDragDropAction();

        void CopySelectedDevices();

        void SelectedDeviceChanged();

        void PasteSelectedDevices();

        /// <summary>
        /// Takes the same DevicesClipboard type that DragDropContent returns, so one check can
        /// serve both paste and drop.
        /// </summary>
        bool IsAllowedToPasteOrDropDeviceComparable(DevicesClipboard dc);

        /// <summary>
        /// isMoveAction chooses whether the dragged devices are moved or copied.
        /// </summary>
        void DoDragDrop(bool isMoveAction);
    }
}
