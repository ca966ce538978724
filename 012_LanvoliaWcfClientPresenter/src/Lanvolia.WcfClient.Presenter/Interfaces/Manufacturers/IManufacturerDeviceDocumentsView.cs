/*
 * View contract for the device documents screen: device and document lists with their selections,
 * caption and message strings read from the view, enable toggles for each ribbon button,
 * confirmation prompts, error messages and a save dialog for the import template. Because message
 * text comes from string getters on the view, a presenter can build its messages without holding
 * its own text.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    #region

    #endregion

    public interface IManufacturerDeviceDocumentsView : IView
    {
        IList<ComposedDevice> Devices { get; set; }

        IList<DeviceDocument> Documents { get; set; }

        List<DeviceDocument> SelectedDocuments { get; }

        IList<ComposedDevice> SelectedDevices { get; }

        string AddDocumentsFormCaption { get; }

        string DocumentsResourceName { get; }

        string GetDocumentImportErrorMessage { get; }

        string GetDocumentImportSuccessMessage { get; }

        bool AskIfDocumentsShouldReallyBeDeleted(List<string> documentNames);

        bool AskIfDocumentLinkShouldReallyBeDeleted();

        void EnableAddDocumentButton(bool enable);

        void EnableAddDocumentDeviceLinkButton(bool enable);

        void CheckRibbonButtonEditMode(bool enable);

        void EnableDeleteDocumentButton(bool enable);

        void EnableDeleteDocumentDeviceLinkButton(bool enable);

        void EnableRibbonButtonEditMode(bool enable);

        void RefreshDocumentsGrid();

        void EnableReplaceDocumentButton(bool enable);

        void EnableShowDocumentButton(bool enable);

        void ShowFileToBigErrorMessage(int mb);
        
        void EnableShowDocumentDetailsButton(bool enable);
        
        void RefreshDevicesGrid();
        
        void EnableMoveDocumentsButton(bool enable);

        /// <summary>
        /// Receives the skipped file names as an IEnumerable&lt;string&gt;.
        /// </summary>
        void ShowNotAddedFilesBecausOfFileSizeMessage(IEnumerable<string> notAddedFiles);

        string GetDownloadErrorMessage();

        /// <summary>
        /// Returns a string from the save-as dialog; DownloadDocumentImportTemplate on the
        /// presenter takes no path argument, so this is where a target location can come from.
        /// </summary>
        string ShowSaveAsDialogForDocumentImportTemplate();
        
        void ShowErrorMessageFileAlreadyInUse();

        void EnableImportDocumentsButton(bool enable);
    }
}
