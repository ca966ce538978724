/*
 * Presenter contract for documents attached to composed devices: it adds files, links and URLs,
 * replaces, deletes, moves and shows documents, reacts to device and document selection, handles
 * drag and drop, pastes devices and round-trips a document import template. Two read-only flags,
 * one about the clipboard devices and one for edit mode, are exposed for callers to query.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    #region

    #endregion

    public interface IManufacturerDeviceDocumentsPresenter : IPresenter<IManufacturerDeviceDocumentsView>
    {
        bool AllDevicesInClipboardAreFromSelectedManufacturer { get; }

        bool IsInEditMode { get; }

        void AddDocumentFiles(List<string> documentFiles);

        void AddDocumentLinks();

        void AddDocumentUrl();

        void ChangeEditMode(bool b);

        void DeleteDocument();

        void DeleteDocumentLinks();

        void ReplaceDocumentWithFile(string documentFilePath);

        void ReplaceDocumentWithUrl();

        void SelectedDevicesChanged(IList<ComposedDevice> devices);

        void SelectedDocumentsChanged(List<DeviceDocument> documents);
		
        void ShowDetailViewForManufacturerDocument(DeviceDocument document);
        
        void ShowDocument();

        void MoveDocumentsToManufacturer();

        string GetLastOpenFileDialogPath();

        void SetLastOpenFileDialogPath(string filePath);

        void DoDragDrop(bool isMoveAction);

        void PasteDevices();

        void DownloadDocumentImportTemplate();

        /// <summary>
        /// Takes the file name and the full path as separate strings.
        /// </summary>
        void UploadDocumentImportTemplate(string fileName, string filePath);
    
    }
}
