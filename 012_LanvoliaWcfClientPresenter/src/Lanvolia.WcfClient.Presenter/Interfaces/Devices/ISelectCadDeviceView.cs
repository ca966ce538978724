/*
 * Declares the CAD-device selection view that ISelectCadDevicePresenter controls. It holds the
 * CadDevice being edited and a directory listing, and shows selected target devices that can be
 * added, replaced, reordered and removed. It offers save and folder dialogs that return paths,
 * captions for two CAD products, button toggles, and error prompts for file-system operations.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.FileInformations;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface ISelectCadDeviceView : IView
    {

        CadDevice CadDevice { get; set; }
        /// <summary>
        /// Write-only: it replaces the whole listing, while AddDirectoryContent appends one item.
        /// </summary>
        List<FileOrDirectoryItem> DirectoryContent {  set; }

        void AddDirectoryContent(FileOrDirectoryItem item);
        void AddSelectedDevices(IEnumerable<ComposedDevice> lst);
        void CloseShell();
        void EditCombination();
        void RemoveSelection();
        void SetDefaultDevices(IList<ComposedDevice> devices);
        void SetRenameButton(bool enable);
        void SetSaveCombinationButton(bool enable);
        /// <summary>
        /// Both dialogs return the chosen path as a string. The folder dialog takes a default path
        /// to start from.
        /// </summary>
        string ShowSaveCombinationDialog();
        string ShowSelectFolderDialog(string defaultPath);
        void SetReadOnly(bool isReadOnly);
        void SetCaptionsToEplan();
        void SetCaptionsToRuplan();
        void ShowIdentNr(string identNr);
        void SetIdentification(string identification);
        void SetCadDeviceData(CadDevice cadDevice);
        /// <summary>
        /// Returns how many target devices are selected.
        /// </summary>
        int GetNumberOfSelectedTargetDevices();
        /// <summary>
        /// Takes a list, so one selected entry can be replaced by several devices.
        /// </summary>
        void ReplaceSelectedDevice(List<ComposedDevice> lst);
        void SetSelectDevicesButtonCaption();
        void MoveTargetDeviceUp();
        void MoveTargetDeviceDown();
        void ShowRibbonGroupMoveDevice(bool isVisible);
        void UpdateMoveButtons();
        void EnableRemoveDevicesButton(bool isEnabled);
        void SetCreateDirectoryButton(bool enable);
        void SetDeleteButton(bool enable);
        void RemoveSelectedCombinationFromList();
        /// <summary>
        /// Each of these error prompts covers one file-system failure case.
        /// ShowFileNoLongerExistsErrorAndRemoveItem also drops the stale item from the list.
        /// </summary>
        void ShowDirectoryNotEmptyError();
        void ShowFileNoLongerExistsErrorAndRemoveItem();
        void ShowDirectoryCreationError();
        void ShowDirectoryAlreadyExistsError();
        void ShowFileRenameError();
        void SetDeleteButtonCaption(FileOrDirectoryItem.ObjectType fileOrDirctory);
        List<ComposedDevice> GetSelectedDevice();
        void EnableShowDeviceDetailsButton(bool enable);
        void EnableCopyButton(bool enable);
        void SetPasteButton(bool enable);
        /// <summary>
        /// Takes the element's name for the prompt and returns the user's choice as a bool.
        /// </summary>
        bool AskIfElementShouldReallyBeDeleted(string elementName);
    }
}
