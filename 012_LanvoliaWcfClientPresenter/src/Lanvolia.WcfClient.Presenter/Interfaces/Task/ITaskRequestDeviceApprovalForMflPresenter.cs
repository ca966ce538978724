/*
 * Contract for the presenter that builds a device approval request for MFLs. The view calls it to
 * select or remove devices and MFL nodes, drag or paste devices through a DevicesClipboard, open
 * node details, contacts or navigation by id, and finally send the request.
 */
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskRequestDeviceApprovalForMflPresenter : IPresenter<ITaskRequestDeviceApprovalForMflView>
    {
        DevicesClipboard DragDropContent { get; }
        bool DevicesAreFromDevicesCart { get; }
        void RemoveDevices(System.Collections.Generic.IEnumerable<WcfClient.Common.Entities.Devices.Device> selectedDevices);
        void RemoveMfls(System.Collections.Generic.IEnumerable<WcfClient.Common.Entities.Nodes.Node> selectedNodes);
        void SelectDevices();
        void SelectMfls();
        void SendAndCloseButtonClicked();
        void UpdateViewButton();
        void DoDragDrop(bool isMoveAction);
        /// <summary>
        /// isCopyPaste tells a clipboard paste apart from a drag-and-drop check, and the bool
        /// result says whether the content is accepted.
        /// </summary>
        bool DevicesCanBePasted(DevicesClipboard clipboardContent, bool isCopyPaste);
        void ShowNodeDetails(int nodeId);
        void ShowContactPersons(int nodeId);
        void NavigateToNode(int nodeId);
    }
}
