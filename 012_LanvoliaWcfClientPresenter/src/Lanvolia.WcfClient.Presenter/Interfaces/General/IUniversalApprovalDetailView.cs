using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IUniversalApprovalDetailView : IView
    {
        #region Properties

        UniversalApproval UniversalApproval { get; set; }

        Manufacturer SelectedManufacturer { get; set; }

        bool IsEditButtonChecked { get; set; }

        List<UniversalApproval> ReferenceOrTargetDatasets { get; set; }

        /// <summary>
        /// Read-only pick from ReferenceOrTargetDatasets; IsAnyReferenceOrTargetDatasetSelected
        /// tells whether one exists.
        /// </summary>
        UniversalApproval SelectedReferenceOrTargetDataset { get; }

        IList<UniversalApprovalDocument> Documents { get; set; }

        UniversalApprovalDocument SelectedDocument { get; set; }

        #endregion

        #region Methods

        void SetManufacturers(List<Manufacturer> manufacturers);

        void SetCurrentlyShownDeviceClasses(List<DeviceClass> currentlyShownDeviceClasses);

        void SetDeviceTypes(List<DeviceType> deviceTypes);

        void SetDeviceClasses(List<DeviceClass> deviceClasses);

        /// <summary>
        /// Governs whether the edit toggle may be switched; its state is read and set via
        /// IsEditButtonChecked.
        /// </summary>
        void AllowSwitchEditmode(bool allowSwitchEditMode);

        void EnableSaveButtons(bool enable);

        bool CheckMandatoryFields();

        void EnableManufacturerPersonsResponsibleButton(bool enable);

        void RefreshUniversalApproval();

        void SelectFirstRealManufacturer();

        void SetBrowsePositionLabel(string labelText);

        void DisableNavigation();

        /// <summary>
        /// Returns whether the check and save succeeded, unlike CheckMandatoryFields, which only
        /// checks.
        /// </summary>
        bool CheckAndSaveUniversalApproval();

        /// <summary>
        /// Do not call this method in InitializeBusinessLogic.
        ///
        /// This method fires for the form the contextual item change event that contains the universal approval as
        /// contextual element that has been passed by the presenter or via tab selection changed.
        ///
        /// Do not do this in the initialize business logic method, because the contextual page is created after the
        /// user interface. Meaning the method UpdateContextualItemVisibility is called, too early and the universal
        /// approval is not set.
        /// Calling this method in form load does not work as well, because the Interface is converted to a composite
        /// view after form load.
        /// </summary>
        void InvokeContextualItemChangedEvent();

        #region DeviceCalculatorInteraction

        void Close();

        #endregion

        void EnableNavigationControls();

        void SetReferanceAndTargetDatasetTabAndRibbonGroup();

        bool IsAnyReferenceOrTargetDatasetSelected();

        void EnableGoToTargetDatasetButton(bool enable);

        bool IsReferenceOrTargetDatasetTabPageSelected();

        void EnableShowHistoryButton(bool enable);

        void EnableShowTargetDatasetDetailButton(bool enable);

        void DisableTestButton();

        void EnableAddDocumentButton(bool enable);

        void EnableDeleteDocumentButton(bool enable);

        void EnableShowDocumentDetailsButton(bool enable);

        void EnableShowDocumentButton(bool enable);

        /// <summary>
        /// Returns the chosen file path, with the dialog opening in initialDirectory.
        /// </summary>
        string SelectDocumentFile(string initialDirectory);

        /// <summary>
        /// mb is a size in megabytes passed through to the message.
        /// </summary>
        void ShowFileToBigErrorMessage(int mb);

        void MoveToDocument(UniversalApprovalDocument document);

        /// <summary>
        /// documentName is shown in the question; returns the user's answer.
        /// </summary>
        bool AskIfDocumentShouldReallyBeDeleted(string documentName);

        string GetDownloadErrorMessage();

        void RefreshDocumentsGrid(UniversalApprovalDocument document);

        #endregion
    }
}
