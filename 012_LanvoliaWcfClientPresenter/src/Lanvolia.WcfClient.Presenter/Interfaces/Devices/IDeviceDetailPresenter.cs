using System.Threading.Tasks;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// DeviceDetailPresenter Contract
    /// </summary>
    public interface IDeviceDetailPresenter : IAsyncPresenter<IDeviceDetailView>
    {
        /// <summary>
        /// Integer id of the current user, read-only.
        /// </summary>
        int CurrentUserId { get; }

        /// <summary>
        /// Adds an existing document.
        /// </summary>
        void AddExistingDocument();

        /// <summary>
        /// Adds the new document file.
        /// </summary>
        void AddNewDocumentFile();

        /// <summary>
        /// Adds the new document URL.
        /// </summary>
        void AddNewDocumentUrl();

        /// <summary>Enables/disables the duplicate button</summary>
        void CheckDuplicateButton();

        /// <summary>
        /// Duplicates this instance.
        /// </summary>
        void DuplicateDevice();

        /// <summary>
        /// Removes the selected document.
        /// </summary>
        void RemoveSelectedDocument();

        /// <summary>
        /// Resets the save buttons.
        /// </summary>
        void ResetSaveButtons();

        /// <summary>
        /// Saves the composed device.
        /// </summary>        
        /// <returns>True, if newly saved object has been reloaded; false, if a save error has occurred; 
        /// null, if the save process had been cancelled (by user) and no object has been reloaded</returns>
        /// <remarks>Blocks current thread until save operation is complete.</remarks>
        bool? SaveComposedDevice();

        /// <summary>
        /// Updates the document buttons.
        /// </summary>
        void UpdateDocumentButtons();

        /// <summary>
        /// Shows the document inside a shell window.
        /// </summary>
        /// <param name="document">The document to show.</param>
        void ShowDocument(DeviceDocument document);

        /// <summary>
        /// Shows the detail view for the given document.
        /// </summary>
        /// <param name="document">The device document.</param>
        void ShowDetailViewForDocument(DeviceDocument document);

        /// <summary>
        /// Shows the navigation shell.
        /// </summary>
        void ShowNavigationShell();

        /// <summary>
        /// Shows the device history shell.
        /// </summary>
        void ShowDeviceHistoryShell();

        /// <summary>
        /// Shows the comparables module.
        /// </summary>
        void ShowComparables();

        /// <summary>
        /// Shows the shell for the successors or predecessor devices.
        /// </summary>
        void ShowPredecessorOrSuccessorDeviceShell();

        /// <summary>
        /// Shows the manufacturer responsible persons.
        /// </summary>
        void ShowManufacturerResponsiblePersons();

        /// <summary>
        /// Navigates back.
        /// </summary>
        void NavigateBack();

        /// <summary>
        /// Navigates forward.
        /// </summary>
        void NavigateForward();

        /// <summary>
        /// Determines whether the user has read device properties permission.
        /// </summary>        
        bool UserHasReadDevicePropertiesPermission();

        void AddDevicesToDeviceGroup();

        void UpdateDeviceGroupButtons();

        void DeleteSelectedDevicesFromDeviceGroup();

        void AddNewDetachedDeviceToDeviceGroup();

        void ShowDeviceGroupItemDeviceDetails();

        void ShowDeviceGroupItemDetachedDeviceDetails();

        void UpdateSwitchKindOfDeviceButton();

        void SwitchKindOfDevice();

        void EditTechnicalDescriptionOfDeviceGroupItem();

        void CopySelectedDevices();

        void PasteSelectedDevices();

        /// <summary>
        /// Only the catalog article id is passed, not the article itself.
        /// </summary>
        void TransferDataFromCatalogArticle(int catalogArticleId);

        void ShowDeviceTaskShell();

        void ShowRequestMflApprovalShell();

        void ShowRequestProjectApprovalShell();

        /// <summary>
        /// Cancels requests that are still pending, as opposed to the synchronous
        /// SaveComposedDevice.
        /// </summary>
        void CancelPendingRequests();

        /// <summary>
        /// The only member here that returns a Task. Callers that need the edit information loaded
        /// must await it.
        /// </summary>
        System.Threading.Tasks.Task LoadComposedDeviceEditInformationForCurrentComposedDevice();

        /// <summary>
        /// The grid is typed as object, so this contract carries no dependency on a grid control
        /// type.
        /// </summary>
        void ShowExcelExport(object grid);
    }
}
