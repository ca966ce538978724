/*
 * Declares the calls a device-approval-for-project request view makes on its presenter: removing
 * or picking devices and project nodes, refreshing the OK button, drag-and-drop of devices, and
 * node details, contacts or navigation by node id. Through IPresenter it is bound to
 * ITaskRequestDeviceApprovalForProjectView, whose members the presenter drives.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Device = Lanvolia.WcfClient.Common.Entities.Devices.Device;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskRequestDeviceApprovalForProjectPresenter : IPresenter<ITaskRequestDeviceApprovalForProjectView>
    {
        /// <summary>
        /// Read-only; the content a drag started in this view carries, of the same DevicesClipboard
        /// type that DevicesCanBePasted checks.
        /// </summary>
        DevicesClipboard DragDropContent { get; }
        bool DevicesAreFromDevicesCart { get; }
        void OkButtonClicked();
        void RemoveDevices(IEnumerable<Device> selectedDevices);
        void RemoveProjects(IEnumerable<Node> selectedNodes);
        void SelectDevices();
        void SelectProjects();
        void UpdateViewButton();

        /// <summary>
        /// The flag tells the presenter whether the drop moves the devices rather than copying
        /// them.
        /// </summary>
        void DoDragDrop(bool isMoveAction);
        bool DevicesCanBePasted(DevicesClipboard clipboardContent, bool isCopyPaste);

        void ShowNodeDetails(int nodeId);
        void ShowContactPersons(int nodeId);
        void NavigateToNode(int nodeId);
    }
}
