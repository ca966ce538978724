using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// IDeviceDetailView Contract
    /// </summary>
    public interface IDeviceDetailView : Interfaces.General.IView
    {
        /// <summary>
        /// Readable and settable, so the presenter can record and query whether the value lists are
        /// set up.
        /// </summary>
        bool AllValueListsInitialized { get; set; }

        ComposedDevice ComposedDevice { get; set; }

        List<DeviceDocumentLink> DocumentLinks { get; }

        bool IsEditButtonChecked { get; set; }

        /// <summary>
        /// Set-only, so the enable state cannot be read back through this contract. The separate
        /// IsEditButtonChecked can be read.
        /// </summary>
        bool IsEditButtonEnabled { set; }

        bool IsNewDevice { get; set; }

        /// <summary>
        /// Set-only as well; the state cannot be read back through this contract.
        /// </summary>
        bool IsReadOnly { set; }

        /// <summary>
        /// Get-only link of the selected document, used alongside RemoveDocumentAndLink.
        /// </summary>
        DeviceDocumentLink SelectedDocumentDocumentLink { get; }

        bool IsShowManufacturerResponsiblePersonsButtonEnabled { get; }

        List<DeviceGroupItem> SelectedDeviceGroupItems { get; }

        /// <summary>
        /// Caption for the grid export, supplied by the view.
        /// </summary>
        string ExcelExportCaption { get; }

        void AddDocument(DeviceDocument document);

        void AddDocumentLinks(IEnumerable<DeviceDocumentLink> link);

        /// <summary>
        /// Opens a confirm dialog, if the manufacturer/artilce number is not uniqe. 
        /// If the user has the permission to duplicate the device, FALSE is returned
        /// in any case, so the save routine can continue saving. 
        /// Returns NULL, if the user cancels.
        /// </summary>
        /// <returns>Null, if the user cancelled save</returns>
        bool? ConfirmSaveDeviceHasNoUniqueManufacturerAndArticleNumberException();

        /// <summary>
        /// Currents the user has add device permission on current manufacturer.
        /// </summary>
        /// <returns>True if the user has the permission</returns>
        bool CurrentUserHasAddDevicePermissionOnCurrentManufacturer();

        /// <summary>
        /// Sets the document button enable state.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        void EnableDocumentButtons(bool enable);

        /// <summary>Sets the enable state of the duplicate button.</summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        void EnableDuplicateButton(bool enable);

        /// <summary>
        /// Counterpart of StartLoading; the two bracket a load.
        /// </summary>
        void LoadingFinished();

        /// <summary>
        /// Marks the device as having unsaved changes, and shows the save buttons.
        /// </summary>
        void MarkDeviceAsChanged();

        void RemoveDocumentAndLink(DeviceDocumentLink documentLink);

        void ResetSaveButtons();

        /// <summary>
        /// Selects the document file.
        /// </summary>
        /// <returns>The path to the selected document file or an empty string if no file was selected</returns>
        string SelectDocumentFile(string initialDirectory);

        /// <summary>
        /// Sets the caption to history item.
        /// </summary>
        void SetCaptionToHistoryItem();

        void SetDeviceClasses(List<DeviceClass> deviceClasses);

        void SetDeviceTypes(List<DeviceType> deviceTypes);

        void SetManufacturers(List<Manufacturer> manufacturers);

        /// <summary>
        /// Shows the message that the file is to big.
        /// </summary>
        /// <param name="mb">The current max allowed document file size in Mb</param>
        void ShowFileToBigErrorMessage(int mb);

        void StartLoading();

        bool AskIfDocumentShouldReallyBeDeleted();

        void ShowEmptyDocumentErrorMessage();

        void DisableDeviceInfoButtons();

        void EnableShowManufacturerResponsiblePersonsButton(bool enable);

        /// <summary>
        /// Returns a bool, so the caller learns the outcome of the check and save.
        /// </summary>
        bool CheckAndSaveDevice();

        void SetBrowsePositionLabel(string labelText);

        void DisableNavigation();

        void EnableNavigationButton(bool enable);

        void EnableHistoryButton(bool enable);

        void EnableDeviceComparablesButton(bool enable);

        void EnablePredecessorsAndSuccessorsButton(bool enable);

        void EnableManufacturerPersonsResponsibleButton(bool enable);

        void Close();

        void UpdateDeviceGroupPositionsVisibility(bool isVisible);

        void EnableDeviceGroupControls(bool isVisible);

        void AddDeviceGroupItems(List<DeviceGroupItem> deviceGroupItems);

        void EnableAddDevicesToDeviceGroup(bool enable);

        void EnableAddDetachedDeviceToDeviceGroup(bool enable);

        /// <summary>
        /// The bool chooses the caption for a composed device or a plain device.
        /// </summary>
        void SetViewCaption(bool isComposedDevice);

        void EnableDeleteDeviceGroupItemsButton(bool enable);

        bool AskIfDeviceGroupItemsShouldReallyBeDeleted();

        void RemoveDeviceGroupItems(List<DeviceGroupItem> deviceGroupItems);

        void RefreshDeviceGroupItemsGrid();

        void EnableSwitchDeviceTypeButton(bool enable);

        /// <summary>
        /// The caption follows the KindOfDevice passed in.
        /// </summary>
        void SetSwitchDeviceTypeButtonCaption(KindOfDevice kindOfDevice);

        /// <summary>
        /// One of three separate device group validation messages, next to the count-field and
        /// mandatory-field errors.
        /// </summary>
        void ShowDeviceGroupHasNotEnoughItemsErrorMessage();

        void ShowDeviceGroupItemsCountFieldIsErroneousErrorMessage();

        void MoveToDeviceGroupItem(DeviceGroupItem deviceGroupItem);

        void EnablehowDeviceGroupItemDetailsButton(bool enable);

        bool AskIfKindOfDeviceShouldReallyBeChangedToDeviceGroup();

        void SelectGeneralTab();

        void ShowDeviceGroupMandatoryFieldsAreMissingErrorMessage();

        void DeviceIsAlreadyUsedInADeviceGroupErrorMessage();

        bool AskIfKindOfDeviceShouldReallyBeChangedToDevice();

        void EnableCutButton(bool enable);
        void EnableCopyButton(bool enable);
        void EnablePasteButton(bool enable);

        void EnableDeviceTaskButton(bool enable);

        void EnableRequestMflApprovalButton(bool enable);

        void EnableRequestProjectApprovalButton(bool enable);

        void DisableTaskButtons();

        /// <summary>
        /// An alternative to the ComposedDevice setter for when the duplicate device identity check
        /// is not wanted.
        /// </summary>
        void SetComposedDeviceWithoutCheckingForDuplicateDeviceIdentity(ComposedDevice composedDevice);

        string GetDownloadErrorMessage();

        /// <summary>
        /// Decided by the view for the current manufacturer.
        /// CurrentUserHasAddDevicePermissionOnCurrentManufacturer is the matching check for adding.
        /// </summary>
        bool UserHasUpdateDevicePermissionForCurrentManufacturer();
    }
}
