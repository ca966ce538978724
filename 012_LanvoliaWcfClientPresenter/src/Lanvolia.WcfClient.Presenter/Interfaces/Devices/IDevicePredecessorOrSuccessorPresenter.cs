using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface IDevicePredecessorOrSuccessorPresenter : IPresenter<IDevicePredecessorOrSuccessorView>
    {
        /// <summary>
        /// Describes the drag in progress. DevicesAreFromDevicesCart tells whether those devices
        /// come from the devices cart.
        /// </summary>
        DevicesClipboard DragDropContent { get; }

        bool DevicesAreFromDevicesCart { get; }

        /// <summary>
        /// Changes the edit mode.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        void ChangeEditMode(bool enable);

        /// <summary>
        /// Selects the device to define selected device as its successor or predecessor.
        /// </summary>
        void SelectDeviceToDefineAsFollower();

        /// <summary>
        /// Deletes the selected follower.
        /// </summary>
        void DeleteFollower();

        /// <summary>
        /// Saves the device.
        /// </summary>
        /// <param name="device">The device.</param>
        void SaveSucessorDevice(WcfClient.Common.Entities.Devices.PredecessorAndSuccesor.PredecessorOrSuccessor device);

        /// <summary>
        /// Shows the device details.
        /// </summary>
        void ShowDeviceDetails();

        void CopySelectedDevices();

        void StartDragDropAction();

        void PasteDevices();

        /// <summary>
        /// The clipboard content is passed in, so one check covers both a paste and a drop.
        /// </summary>
        bool AllowedToPasteOrDropSuccessor(DevicesClipboard dc);

        /// <summary>
        /// Pass true for a move and false for a copy.
        /// </summary>
        void DoDragDrop(bool isMoveAction);
    }
}
