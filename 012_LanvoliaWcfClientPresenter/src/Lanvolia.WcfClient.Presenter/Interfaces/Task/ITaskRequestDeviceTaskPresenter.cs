/*
 * Declares the commands of the device-task request presenter, which is paired with
 * ITaskRequestDeviceTaskView: editing the device and user lists, updating the OK button, and
 * moving devices by drag-and-drop or paste.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Device = Lanvolia.WcfClient.Common.Entities.Devices.Device;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskRequestDeviceTaskPresenter : IPresenter<ITaskRequestDeviceTaskView>
    {
        /// <summary>
        /// The content of a drag begun in this view, of the same DevicesClipboard type that
        /// DevicesCanBePasted receives.
        /// </summary>
        DevicesClipboard DragDropContent { get; }
        bool DevicesAreFromDevicesCart { get; }
        void OkButtonClicked();
        void RemoveDevices(IEnumerable<Device> selectedDevices);
        void RemoveUsers(IEnumerable<User> selectedUser);
        void SelectDevices();
        void SelectUsers();
        void UpdateViewButton();

        void DoDragDrop(bool isMoveAction);
        /// <summary>
        /// isCopyPaste tells a clipboard paste apart from a drop, so one check serves both paths.
        /// </summary>
        bool DevicesCanBePasted(DevicesClipboard clipboardContent, bool isCopyPaste);


    }
}
