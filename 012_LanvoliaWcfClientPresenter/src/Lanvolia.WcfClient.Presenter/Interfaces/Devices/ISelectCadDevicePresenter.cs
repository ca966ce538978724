/*
 * Defines the presenter behind the CAD-device selection shell. One group of members browses and
 * changes a file system of saved combinations: list a directory, create, rename and delete
 * entries, load and save. Another group edits the target device list: select, remove, reorder,
 * copy, paste, and append or replace by drag and drop. A mode event signals a switch to
 * replace-device mode.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.FileInformations;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface ISelectCadDevicePresenter : IPresenter<ISelectCadDeviceView>
    {
        void CancelButtonClicked();
        /// <summary>
        /// Returns whether the full path names an existing file or directory.
        /// </summary>
        bool FileOrDirectoryExists(string fullPath);
        void GetDirectoryContent(string filePath);
        string GetLanguageCode();
        void LoadCombination(string filePath);
        void OkButtonClicked();
        void RemoveSelectedDevices();
        void RenameCombination();
        /// <summary>
        /// Returns a bool that reports to the caller whether the rename from oldName to newName
        /// succeeded.
        /// </summary>
        bool RenameFile(string oldName, string newName);
        void SaveCombination();
        void SelectDevices();
        void SelectRootDirectoryForSavedCombinations();
        void SetRenameButton(bool enable);
        /// <summary>
        /// The two drag-drop finishers differ in effect: one appends the dropped items, the other
        /// replaces the selected item.
        /// </summary>
        void FinishDragDropAppendItems();
        void FinishDragDropReplaceSelectedItem();
        bool AreMultipleItemsDragged();
        void SetSelectDevicesButtonCaption();
        void MoveTargetDeviceUp();
        void MoveTargetDeviceDown();
        void ShowRibbonGroupMoveDevice(bool isVisible);
        void UpdateMoveButtons();
        void EnableRemoveDevicesButton(bool isEnabled);
        void CreateDirectory();
        string GetCurrentPath();
        void SetDeleteButton(bool enable);
        void DeleteElement(FileOrDirectoryItem fileOrDirectoryItem);
        /// <summary>
        /// The caption is chosen by FileOrDirectoryItem.ObjectType, so file and directory entries
        /// can get different delete wording.
        /// </summary>
        void SetDeleteButtonCaption(FileOrDirectoryItem.ObjectType fileOrDirctory);
        void SendSelectCadShellSwitchedToReplaceDeviceModeEvent(bool isReplaceMode);
        void ShowDeviceDetails(ComposedDevice device);
        void EnableShowDeviceDetailsButton(bool enable);
        void EnableCopyButton(bool enable);
        void SetPasteButton();
        void PasteDevices();
        bool DevicesCanBeDropped();
    }
}
