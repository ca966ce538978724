/*
 * Declares the contract for the grid of devices approved under structure nodes, and the view that
 * grid uses. The presenter covers node-device links, approval checks per device, copy, cut, paste
 * and drag-and-drop through a DevicesClipboard, chapter filtering, and history shells. The view
 * exposes the device list and selection, button enabling, node columns generated at run time, and
 * confirmation prompts.
 */
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Settings;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface IApprovedDevicesPresenter : IPresenter<IApprovedDevicesView>
    {
        /// <summary>
        /// The clipboard content held during a drag-and-drop action.
        /// </summary>
        DevicesClipboard DragDropContent { get; }

        bool IsAllowedToMoveDragDropDevices { get; }

        /// <summary>
        /// Whether the devices being moved came from the devices cart.
        /// </summary>
        bool DevicesAreFromDevicesCart { get; }

        void AddNodeDeviceLink();

        void ChangeEditMode(bool b);

        void DeleteNodeDeviceLink();

        LevelIndicator GetLevelIndicator(ComposedDevice device);

        /// <summary>
        /// Answers for one device and node pair. It backs the dynamic node columns that
        /// GenerateDynamicNodeDeviceLinkColumnsByNodes creates in the view.
        /// </summary>
        bool IsDeviceLinkedToNode(ComposedDevice device, Node node);

        bool IsDeviceMflApproved(ComposedDevice device);
        bool IsDeviceSpecialApproved(ComposedDevice device);

        void SelectedDeviceRowChanged(ComposedDevice device);

        /// <summary>
        /// The flag selects between all devices and the default subset, as shown by the view's
        /// AreAllDevicesShown.
        /// </summary>
        void GetDevicesForNode(bool showAllDevices);

        /// <summary>
        /// Both id lists narrow the history shown. ShowCompleteStructureNodeHistoryShell takes no
        /// filters.
        /// </summary>
        void ShowStructureNodeHistoryShell(List<int> filterByDeviceIds, List<int> filterByUniversalApprovalIds);

        /// <summary>
        /// Sets or clears the link between the device and the node, according to value.
        /// </summary>
        void UpdateNodeDeviceLink(ComposedDevice device, Node node, bool value);

        void FilterByChapter();

        void CopySelectedDevices();

        void CutSelectedDevices();

        void PasteDevices();

        void StartDragDropAction();

        /// <summary>
        /// isMoveAction separates moving devices from copying them.
        /// </summary>
        void DoDragDrop(bool isMoveAction);

        /// <summary>
        /// Checks the clipboard content against the current node before a paste. isCopyPaste
        /// separates a copy-paste from a drag-and-drop.
        /// </summary>
        bool DevicesCanBePastedInGivenNode(DevicesClipboard clipboardContent, bool isCopyPaste);

        UserSetting GetCurrentUserConfigData();

        void AddUniversalApproval();

        bool DeviceIsApproved(ComposedDevice device);

        void ShowCompleteStructureNodeHistoryShell();
    }

    public interface IApprovedDevicesView : IView
    {
        IList<ComposedDevice> DeviceList { get; set; }

        List<ComposedDevice> SelectedDevices { get; }

        bool AreAllDevicesShown { get; }

        void AddButtonChangeTextByNodeType(NodeType nodeType);

        void AddButtonEnable(bool isEnabled);

        void CheckRibbonButtonEditMode(bool value);

        void CheckRibbonButtonShowAllDevices(bool value);

        void DeleteButtonEnable(bool isEnabled);

        void EnableEditingOfDynamicNodeDeviceLinkColumns(bool value);

        void EnableRibbonButtonEditMode(bool value);

        /// <summary>
        /// Creates one column per node. languageKey and isMflItem are passed through to control how
        /// the columns are built.
        /// </summary>
        void GenerateDynamicNodeDeviceLinkColumnsByNodes(List<Node> nodes, string languageKey, bool isMflItem);

        void MoveToDeviceByDeviceId(int deviceId);

        void ShowHistoryButtonEnable(bool value);

        void ShowHistoryForSelectedDevicesButtonEnable(bool value);

        void SetDynamicApprovedColumns(bool visibleColumns);

        void ResetChapterFilterButton();

        void EnableChapterFilterButtons(bool enable);

        void SetChapterFilterTooltip(string tooltip);

        void CheckRibbonButtonChapterFilter();

        void RefreshDevices();

        void SetCutDevicesButton(bool enable);

        void SetPasteDevicesButton(bool enable);

        void SetHelpTopic(string additionalString);

        void SetCopyDevicesButton(bool enable);

        void UpdateGridLayout(string gridType);

        /// <summary>
        /// Receives the device names being unlinked and whether universal approvals are included.
        /// It returns the user's confirmation.
        /// </summary>
        bool AskIfNodeDeviceLinksShouldReallyBeDeleted(List<string> devices, bool containsUniversalApprovals);

        string GetSaveDevicesFormCaption();

        string GetDevicesResourceName();

        string GetDeleteNodeDeviceLinksFormCaption();

        void SetAddUniversalApprovalButton(bool enable);

        void ShowAddUniversalApprovalButton(bool isVisible);

        void RefreshDevicesGrid();

        void SetFilterButtonsToMflOrProjectStyle();

        void SetFilterButtonsToChapterStyle();
    }
}
