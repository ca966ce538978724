/*
 * Drives a view that lists one manufacturer's device documents and the devices linked to each
 * document, letting the user add, replace, move and delete documents and their device links. The
 * selected manufacturer, selected documents, selected devices and a cached list of that
 * manufacturer's document links are held in fields. These fields are reset by
 * LoadDeviceDocumentsFor and filled in again by the view's selection callbacks. Dialogs are opened
 * by publishing CreateShellRequest objects, and their results are read back from the parameter
 * objects right after Publish returns. Every change goes to the device document service first,
 * then to the view's lists, and ends with a grid refresh and UpdateViewButtons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using LanvoliaDevice = Lanvolia.WcfClient.Common.Entities.Devices.Device;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Events.Manufacturers;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Business.Documents;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Interaction;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers;
using Lanvolia.WcfClient.Presenter.Properties;
using Evlevel.Common.Extensions;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Manufacturers
{
    /// <summary>
    /// Presenter for the ManufacturerDeviceDocuments view.
    /// </summary>
    public class ManufacturerDeviceDocumentsPresenter : SessionPresenter<IManufacturerDeviceDocumentsView>, IManufacturerDeviceDocumentsPresenter
    {
        #region private fields

        /// <summary>
        /// All document links of current manufacturer.
        /// </summary>
        private List<DeviceDocumentLink> _allDocumentLinksOfCurrentManufacturer;

        /// <summary>
        /// Interface for managing the clipboard
        /// </summary>
        private readonly IClipboard _clipboard;

        /// <summary>
        /// Interface for managing drag and drop interactions.
        /// </summary>
        private readonly IDragDrop _dragDrop;

        /// <summary>
        /// Stores the current list of devices selected.
        /// </summary>
        private IList<ComposedDevice> _selectedDevices;

        /// <summary>
        /// List of selected documents.
        /// </summary>
        private List<DeviceDocument> _selectedDocuments;

        /// <summary>
        /// Device service.
        /// </summary>
        private readonly IQueryDevicesService _queryDevicesService;

        /// <summary>
        /// Interface for displaying message shells.
        /// </summary>
        private readonly IShowMessage _showMessage;

        /// <summary>
        /// Stores the selected manufacturer. 
        /// </summary>
        private Manufacturer _selectedManufacturer;

        /// <summary>
        /// UploadChunkedDocument
        /// </summary>
        private readonly IUploadChunkedDocument _uploadChunkedDocument;

        /// <summary>
        /// Device document service.
        /// </summary>
        private readonly IDeviceDocumentService _deviceDocumentService;

        /// <summary>
        /// DownloadDocument
        /// </summary>
        private readonly IDownloadDocument _downloadDocument;

        /// <summary>
        /// Interface for managing the user settings.
        /// </summary>
        private readonly IUserSettings _userSettings;
        /// <summary>
        /// The event aggregator.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Processing file- & folder operations.
        /// </summary>
        private readonly IFileHandler _fileHandler;
        /// <summary>
        /// Provides access to the operating systems' ShellExecute functionality.
        /// </summary>
        private readonly IOpen _open;
        #endregion

        #region properties

        /// <summary>
        /// Returns whether all devices of the currently stored data
        /// clipboard contain devices which belong to the manufacturer
        /// currently selected in the manufacturer list in the
        /// manufacturer device documents view
        /// </summary>
        public bool AllDevicesInClipboardAreFromSelectedManufacturer
        {
            // The result is false when the drag-drop store holds no DevicesClipboard or no
            // manufacturer with an id is selected. Otherwise each peeked device must carry the
            // selected manufacturer's id.
            get
            {
                // The null-conditional check covers both a missing manufacturer and a manufacturer
                // whose Id is null, so Id.Value below cannot fail.
                if (!_dragDrop.Has<DevicesClipboard>() || _selectedManufacturer?.Id == null)
                {
                    return false;
                }

                // All returns true for an empty sequence, so a DevicesClipboard with no devices
                // counts as all from the selected manufacturer.
                return ((DevicesClipboard)_dragDrop.Peek()).ComposedDevices.All(composedDevice => composedDevice.ManufacturerId == _selectedManufacturer.Id.Value);
            }
        }

        /// <summary>
        /// Returns whether the presenter is in edit mode.
        /// </summary>
        public bool IsInEditMode
        {
            // EditMode comes from the base presenter and is changed through
            // SetEditModeAndSendEditModeChangedEvent in ChangeEditMode.
            get { return EditMode; }
        }

        /// <summary>
        /// Returns true if adding documents is allowed.
        /// </summary>
        private bool AllowedToAdd
        {
            // Adding needs only a selected manufacturer that grants EditManufacturerDocuments; no
            // document has to be selected.
            get { return _selectedManufacturer != null && _selectedManufacturer.HasPermission(ManufacturerPermissionFunction.EditManufacturerDocuments); }
        }

        /// <summary>
        /// Returns true if deleting documents is allowed.
        /// </summary>
        private bool AllowedToDelete
        {
            // Deleting uses the same rule as updating: a non-null selection and the
            // EditManufacturerDocuments permission.
            get { return AllowedToUpdate; }
        }

        /// <summary>
        /// Returns true if updating documents is allowed.
        /// </summary>
        private bool AllowedToUpdate
        {
            // A non-null but empty selection list still passes this check, so callers that need a
            // document also test the count.
            get { return _selectedDocuments != null && _selectedManufacturer != null && _selectedManufacturer.HasPermission(ManufacturerPermissionFunction.EditManufacturerDocuments); }
        }

        #endregion

        #region constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="applicationContextProvider">The context for the application.</param>
        /// <param name="dragDrop">The interface for managing the drag and drop functionality.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="queryDevicesService">Device service.</param>
        /// <param name="showMessage">The interface for showing message shells.</param>
        /// <param name="userSettings">LANVOLIA user settings</param>

        public ManufacturerDeviceDocumentsPresenter(IApplicationContextProvider applicationContextProvider, 
            IClipboard clipboard, IDeviceDocumentService deviceDocumentService, IDownloadDocument downloadDocument, 
            IDragDrop dragDrop, IEventAggregator eventAggregator, IFileHandler fileHandler, IOpen open, 
            IQueryDevicesService queryDevicesService, IShowMessage showMessage, IUploadChunkedDocument uploadChunkedDocument, 
            IUserSettings userSettings)
            : base(applicationContextProvider, showMessage)
        {
            // Each dependency is only stored here; view work waits until OnViewLoaded.
            _clipboard = clipboard;
            _dragDrop = dragDrop;
            _queryDevicesService = queryDevicesService;
            _showMessage = showMessage;
            _uploadChunkedDocument = uploadChunkedDocument;
            _deviceDocumentService = deviceDocumentService;
            _downloadDocument = downloadDocument;

            _userSettings = userSettings;
            _eventAggregator = eventAggregator;
            _fileHandler = fileHandler;
            _open = open;
        }

        #endregion
        #region document menu

        /// <summary>
        /// Adds the specified documents.
        /// </summary>
        /// <param name="documentFiles">Paths of the files to upload.</param>
        public void AddDocumentFiles(List<string> documentFiles)
        {
            // ToList runs the lazy size filter once, so each accepted file gets exactly one
            // FileInfo and one upload action.
            var documentFilesWithSizeAccepted = GetFileInfoForFilesSmallerThanMaxSizeMb(documentFiles).ToList();
            // Each action uploads one file when the progress shell runs it. A file that is
            // 5,000,000 bytes and one that is 6,000,000 bytes give one action, for the first file
            // only.
            var addDocumentActions = documentFilesWithSizeAccepted.Select(CreateSingleAddDocumentAction).ToList();

            // Except compares the original path strings with FileInfo.FullName and also removes
            // duplicates, so a path appears at most once in the rejected list.
            var rejectedFiles = documentFiles.Except(documentFilesWithSizeAccepted.Select(f => f.FullName)).ToList();

            // The progress shell opens only if at least one file passed the size filter; if every
            // file is too large, only the rejection message below is shown.
            if (documentFilesWithSizeAccepted.Any())
            {
                // PacketSizePerAction of 1 means each upload action is handled as its own step in
                // the progress shell.
                var request = new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.GenericProgressView,
                    Parameter = new GenericProgressParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        PacketSizePerAction = 1,
                        TotalNumberOfItems = documentFiles.Count,
                        ActionList = addDocumentActions,
                        ViewCaption = View.AddDocumentsFormCaption,
                        ObjectTypeName = View.DocumentsResourceName
                    }
                };
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(request);
            }

            // The rejection message is shown after the progress shell, so oversized files are
            // reported once the accepted uploads have been started.
            if (rejectedFiles.Any())
            {
                View.ShowNotAddedFilesBecausOfFileSizeMessage(rejectedFiles);
            }
        }

        /// <summary>
        /// Adds the currently selected device document link to the currently selected devices.
        /// Opens the device select view to add a link to another device, if no device is currently selected.
        /// </summary>
        public void AddDocumentLinks()
        {
            // Links are always made for one document id, so a selection of several documents, or
            // of a document without an id, does nothing.
            if (!IsExactlyOneValidDocumentSelected())
            {
                return;
            }

            // Devices already shown for the selected document are already linked, so the selection
            // dialog marks them as not selectable.
            var notSelectableDevices = View.Devices.Cast<LanvoliaDevice>().ToList();

            // The handler is subscribed only while the dialog runs. FinishAddDocumentLinks
            // receives the devices chosen in it, and selections made later elsewhere in the
            // session are ignored.
            SessionEventAggregator.GetEvent<DevicesSelectedEvent>().Subscribe(FinishAddDocumentLinks);

            // SingleManufacturerId limits the dialog to the current manufacturer;
            // FinishAddDocumentLinks filters on the manufacturer again.
            var request = new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectDevice,
                Parameter = new SelectDeviceParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    NotSelectableDevices = notSelectableDevices,
                    GridSelectionMode = GridSelectionMode.MultiSelectionMode,
                    SingleManufacturerName = _selectedManufacturer.ManufacturerName,
                    SingleManufacturerId = _selectedManufacturer.Id
                }
            };
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(request);

            // Unsubscribing right after Publish keeps the handler from piling up over repeated
            // calls to this method.
            SessionEventAggregator.GetEvent<DevicesSelectedEvent>().Unsubscribe(FinishAddDocumentLinks);

            View.RefreshDevicesGrid();

        }

        /// <summary>
        /// Asks for a URL in an input shell and adds it as a URL document of the selected
        /// manufacturer.
        /// </summary>
        public void AddDocumentUrl()
        {
            // The textbox starts empty, and the shell writes the entered text back into this same
            // parameter object.
            var param = new InputShellParameter
            {
                CallingForm = View.ParentFormOrSelf,
                InputShellLabel = StringResources.LID_DocumentURL + ":",
                InputShellTextboxValue = string.Empty,
                InputShellTitle = StringResources.LID_DocumentURL
            };

            var request = new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.InputShell,
                Parameter = param
            };
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(request);

            // A null value stops here. An empty string is passed on and rejected in the private
            // AddDocumentUrl overload.
            if (param.InputShellTextboxValue == null)
            {
                return;
            }

            AddDocumentUrl(param.InputShellTextboxValue);
        }

        /// <summary>
        /// Changes the edit mode state.
        /// </summary>
        /// <param name="editMode">Boolean value indicating whether to set edit mode or not.</param>
        public void ChangeEditMode(bool editMode)
        {
            // The base presenter sets the flag and raises EditModeChangedEvent; EditModeChanged
            // then refreshes the buttons.
            SetEditModeAndSendEditModeChangedEvent(editMode);
        }

        /// <summary>
        /// Deletes the selected document.
        /// </summary>
        public void DeleteDocument()
        {
            // The delete button is enabled only when each selected document has no device links,
            // and this guard adds the non-empty check.
            if (!IsAtLeastOneDocumentSelected())
            {
                return;
            }

            // The user sees the names of all selected documents before anything is sent to the
            // service.
            if (View.AskIfDocumentsShouldReallyBeDeleted(_selectedDocuments.Select(d => d.DocumentName).ToList()))
            {
                try
                {
                    // Documents without an id are left out of the service call but are still
                    // removed from the view list below.
                    var selectedDocumentIds = _selectedDocuments.Where(d => d.Id != null).Select(d => d.Id.Value).ToList();
                    _deviceDocumentService.DeleteDocuments(selectedDocumentIds);
                    // The view list is trimmed first; the reload that follows replaces it and
                    // clears the selection fields.
                    View.Documents.RemoveRange(_selectedDocuments);
                    // The reload only runs if DeleteDocuments did not throw, so an in-use error
                    // leaves the grid and selection unchanged.
                    LoadDeviceDocumentsFor(_selectedManufacturer);
                }
                catch (DeviceDocumentIsStillInUseException)
                {
                    // The service signals that a document still has device links by throwing
                    // DeviceDocumentIsStillInUseException; the user is told and nothing is
                    // removed.
                    _showMessage.Show(View.ParentFormOrSelf, StringResources.DeviceDocumentIsStillInUsExceptionMessage);
                }
            }
        }

        #endregion

        #region device document links menu

        /// <summary>
        /// Deletes the selected document links.
        /// </summary>
        public void DeleteDocumentLinks()
        {
            // The delete-link button is only enabled with exactly one valid document and at least
            // one selected device, so _selectedDocuments[0] is that document.
            if (!IsAtLeastOneDocumentSelected())
            {
                return;
            }

            // If any selected device has no id, no link is deleted, and the confirmation question
            // is not asked.
            if (_selectedDevices != null && _selectedDevices.All(d => d.Id != null) && View.AskIfDocumentLinkShouldReallyBeDeleted())
            {
                // Both id sequences are lazy and are evaluated again for each cached link tested
                // in the filter below.
                var selectedDocumentIds = _selectedDocuments.Select(l => l.Id.Value);
                var selectedDeviceIds = _selectedDevices.Select(d => d.Id.Value);

                // Only cached links whose document and device are both selected are deleted. The
                // cache is the one loaded by LoadDeviceDocumentsFor and extended by
                // FinishAddDocumentLinks.
                _deviceDocumentService.DeleteDocumentLinks(_allDocumentLinksOfCurrentManufacturer.Where(l => selectedDocumentIds.Contains(l.DeviceDocumentId) && selectedDeviceIds.Contains(l.DeviceId)).ToList());

                // The local count is adjusted without asking the server. A document with 3 links
                // and 2 selected devices drops to 1.
                _selectedDocuments[0].NumberOfDeviceDocumentLinks -= selectedDeviceIds.Count();

                // The removed devices come from the view's own selection, which is expected to
                // match _selectedDevices.
                View.Devices.RemoveRange(View.SelectedDevices);
                // When the count reaches zero, the documents are loaded again from the service.
                if (_selectedDocuments[0].NumberOfDeviceDocumentLinks == 0)
                {
                    LoadDeviceDocumentsFor(_selectedManufacturer); //Reload so deleted documents don't appear.
                }
                // Both grids are refreshed because the document's link count and the device list
                // have changed.
                View.RefreshDocumentsGrid();
                View.RefreshDevicesGrid();
            }
        }

        /// <summary>
        /// Initializes the view.
        /// </summary>
        public override void OnViewLoaded()
        {
            // Events are registered before loading, so a ManufacturerSelectedEvent from now on
            // also reloads the documents.
            RegisterEvents();

            // The view may be opened without a ManufacturerDetailParameter, or with a manufacturer
            // that has no id. In both cases the lists stay empty until a ManufacturerSelectedEvent
            // arrives.
            var parameter = Parameter as ManufacturerDetailParameter;
            if (parameter != null)
            {
                if (parameter.Manufacturer?.Id != null)
                {
                    LoadDeviceDocumentsFor(parameter.Manufacturer);
                }
            }

            base.OnViewLoaded();
        }

        /// <summary>
        /// Frees all resources when cleaning up the view.
        /// </summary>
        public override void OnViewCleanup()
        {
            // Unsubscribing here stops the session-wide events from calling into a view that has
            // been cleaned up.
            UnregisterEvents();
            base.OnViewCleanup();
        }

        /// <summary>
        /// Replaces the selected document with the file under the specified path.
        /// </summary>
        public void ReplaceDocumentWithFile(string documentFilePath)
        {
            // FileInfo is built before the upload so the callback can read the new file name from
            // it.
            var fileInfo = new FileInfo(documentFilePath);

            // The callback gets the upload id and writes it, with the new name, into the first
            // selected document, then saves that document through the service.
            _uploadChunkedDocument.Upload(documentFilePath, new Progress<double>(), uploadId =>
            {
                UpdateDeviceDocumentFile(uploadId, fileInfo, _selectedDocuments.First());
            });

            // The grid is refreshed only for a document with an id and a non-empty path.
            if (!_selectedDocuments.First().Id.HasValue || string.IsNullOrEmpty(documentFilePath))
            {
                return;
            }

            View.RefreshDocumentsGrid();
        }

        /// <summary>
        /// Asks for a URL and turns the single selected document into a URL document in place.
        /// </summary>
        public void ReplaceDocumentWithUrl()
        {
            var param = new InputShellParameter
            {
                CallingForm = View.ParentFormOrSelf,
                InputShellLabel = StringResources.LID_DocumentURL + ":",
                InputShellTextboxValue = string.Empty,
                InputShellTitle = StringResources.LID_DocumentURL
            };

            var request = new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.InputShell,
                Parameter = param
            };
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(request);

            // Unlike AddDocumentUrl, both null and empty input stop here before the private method
            // is called.
            if (string.IsNullOrEmpty(param.InputShellTextboxValue))
            {
                return;
            }

            ReplaceDocumentUrl(param.InputShellTextboxValue);
        }


        /// <summary>
        /// Handles the event when the selected devices change.
        /// </summary>
        /// <param name="devices">All selected devices.</param>
        public void SelectedDevicesChanged(IList<ComposedDevice> devices)
        {
            // The stored list feeds DeleteDocumentLinks and the enabled state of the delete-link
            // button.
            _selectedDevices = devices;
            UpdateViewButtons();
        }

        /// <summary>
        /// Handles the event when the selected documents change.
        /// </summary>
        /// <param name="documents">All selected documents.</param>
        public void SelectedDocumentsChanged(List<DeviceDocument> documents)
        {
            // The list is stored first because IsAtLeastOneDocumentSelected and UpdateViewButtons
            // read the field.
            _selectedDocuments = documents;

            // The devices grid shows the devices linked to any selected document. Document ids are
            // de-duplicated, documents without an id are skipped, and an empty selection gives an
            // empty grid.
            View.Devices = IsAtLeastOneDocumentSelected() ? _queryDevicesService.GetDevicesByDocumentId(_selectedDocuments.Where(d => d.Id != null)
                    .Select(d => d.Id.Value).Distinct().ToList()) : new List<ComposedDevice>();

            UpdateViewButtons();
        }

        /// <summary>
        /// Opens the document detail dialog and saves the document only when the dialog reports Ok.
        /// </summary>
        public void ShowDetailViewForManufacturerDocument(DeviceDocument document)
        {
            // The dialog writes its outcome into this ResultParameter, which is read after Publish
            // returns.
            var param = new ResultParameter();
            // The dialog opens in edit mode only when the presenter is in edit mode and the user
            // may update. AllowSwitchEditMode depends on the permission alone.
            var request = new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DocumentDetail,
                Parameter = new DocumentDetailParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Document = document,
                    EditMode = EditMode && AllowedToUpdate,
                    AllowSwitchEditMode = AllowedToUpdate,
                    Result = param
                }
            };
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(request);

            // Any result other than Ok discards the save, but changes the dialog made to the
            // passed document object stay on it.
            if (param.Value != ResultParameter.ResultEnum.Ok)
            {
                return;
            }

            // SaveDocument passes false as the service flag, while file and URL replacement pass
            // true.
            SaveDocument(document);
        }

        /// <summary>
        /// Displays the contents of the selected document.
        /// </summary>
        public void ShowDocument()
        {
            // Downloads are only made for a single document that has an id.
            if (!IsExactlyOneValidDocumentSelected()) return;

            // If the download fails, the view's error text is shown in a message shell over this
            // view.
            _downloadDocument.GetDataAndShowDocument(document: _selectedDocuments.First(),
                showDownloadErrorAction: () => ShowMessageShell(View, View.GetDownloadErrorMessage()));
        }

        /// <summary>
        /// Moves the documents to a manufacturer selected by the user.
        /// </summary>
        public void MoveDocumentsToManufacturer()
        {
            // Same subscribe, publish and unsubscribe pattern as AddDocumentLinks: only the
            // selection made in this dialog reaches ManufacturersSelected.
            SessionEventAggregator.GetEvent<ManufacturersSelectedEvent>().Subscribe(ManufacturersSelected);
            // The current manufacturer is excluded as a target, and single selection means at most
            // one manufacturer comes back.
            var request = new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectManufacturerShell,
                Parameter = new SelectManufacturerParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    GridSelectionMode = GridSelectionMode.SingleSelectionMode,
                    NotAllowedManufacturedId = _selectedManufacturer.Id
                }
            };
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(request);
            SessionEventAggregator.GetEvent<ManufacturersSelectedEvent>().Unsubscribe(ManufacturersSelected);
        }

        #endregion
        #region attachment file dialog

        /// <summary>
        /// Gets the last folder used to save or open an attachment file.
        /// </summary>
        public string GetLastOpenFileDialogPath()
        {
            // The folder is shared with the file dialogs and updated by uploads and template
            // downloads.
            return _userSettings.LastFileDialogPath;
        }

        /// <summary>
        /// Sets the last folder used to save or open an attachment file.
        /// </summary>
        public void SetLastOpenFileDialogPath(string filePath)
        {
            // Save is called right away, so the folder is kept even if the view closes later.
            _userSettings.LastFileDialogPath = filePath;
            _userSettings.Save();
        }
        #endregion

        #region clipboard
        /// <summary>
        /// Method to handle drag and drop operations.
        /// </summary>
        /// <param name="isMoveAction">Whether the drop action should be move or copy.</param>
        public void DoDragDrop(bool isMoveAction)
        {
            // The chosen action is stored on the drag-drop object and passed again to Drop below.
            _dragDrop.DropAction = isMoveAction ? DropAction.Move : DropAction.Copy;
            // Devices dropped here are flagged as not coming from the devices cart.
            _dragDrop.DevicesAreFromDevicesCart = false;

            // Either branch passes the devices held by the drag-drop store to
            // FinishAddDocumentLinks, which only links devices of the selected manufacturer that
            // are not already linked.
            if (_dragDrop.Has<DevicesAndUniversalApprovalsClipboard>())
            {
                FinishAddDocumentLinks(_dragDrop.Peek<DevicesClipboard>().ComposedDevices);
            }
            else
            {
                FinishAddDocumentLinks(_dragDrop.Peek<DevicesClipboard>().ComposedDevices);
            }

            // Drop runs after the links are created, using the move or copy action set above.
            _dragDrop.Drop(_dragDrop.DropAction);
            View.RefreshDevicesGrid();
        }

        /// <summary>
        /// Retrieves the devices from the clipboard (cut or copy) and adds new device document links
        /// for each of them.
        /// </summary>
        public void PasteDevices()
        {
            // The clipboard content is cast to DevicesClipboard, so this call is only valid while
            // devices are on the clipboard.
            var devicesClipboard = (DevicesClipboard)_clipboard.Paste();
            var pastedComposedDevices = devicesClipboard.ComposedDevices;

            // An empty paste does nothing, so FinishAddDocumentLinks and its grid refresh are
            // skipped.
            if (pastedComposedDevices.Any())
            {
                FinishAddDocumentLinks(pastedComposedDevices);
            }
        }
        #endregion

        #region batch import
        /// <summary>
        /// Saves the service's document import template to a path the user picks and opens it.
        /// </summary>
        public void DownloadDocumentImportTemplate()
        {
            // A null path means the save dialog was cancelled, and nothing is downloaded.
            var filePath = View.ShowSaveAsDialogForDocumentImportTemplate();
            if (filePath == null)
            {
                return;
            }

            // The template is fetched before the write, so the service call takes place even if
            // writing fails later.
            var fileData = _deviceDocumentService.DownloadDeviceDocumentsImportTemplate();

            try
            {
                _fileHandler.WriteFileSafeAtLocation(filePath, fileData);

                // The last folder is updated only when the write above completed without an
                // exception.
                SetLastOpenFileDialogPath(new FileInfo(filePath).Directory.FullName);
            }
            catch (Exception)
            {
            }

            // The file is opened with the shell whether or not the write succeeded.
            _open.File(filePath);
        }

        /// <summary>
        /// Sends a filled-in import file for the selected manufacturer and reports how many
        /// documents were imported.
        /// </summary>
        public void UploadDocumentImportTemplate(string filePath, string fileName)
        {
            // Imported documents belong to the selected manufacturer, so nothing happens without a
            // manufacturer id.
            if (_selectedManufacturer?.Id == null)
            {
                return;
            }

            try
            {
                // The folder is stored and saved twice, once through Directory.FullName and once
                // through DirectoryName.
                _userSettings.LastFileDialogPath = new FileInfo(filePath).Directory.FullName;
                _userSettings.Save();

                var fileInfo = new FileInfo(filePath);
                _userSettings.LastFileDialogPath = fileInfo.DirectoryName;
                _userSettings.Save();

                // The manufacturer id is passed to the import settings so the service knows which
                // manufacturer gets the documents.
                var settings = new DeviceDocumentsImporterSettings { ManufacturerId = _selectedManufacturer.Id.Value };
                // File.ReadAllBytes throws IOException when the file is locked, which the catch
                // below reports as already in use.
                var uploadResult = _deviceDocumentService.UploadDocumentImportTemplate(settings, File.ReadAllBytes(fileInfo.FullName));

                // A failed import shows the view's error text and returns early, so the reload
                // below is skipped.
                if (!uploadResult.IsSuccessful)
                {
                    ShowMessageShell(View.ParentFormOrSelf, View.GetDocumentImportErrorMessage);
                    return;
                }

                // The success text is a format string, and its placeholder receives
                // NumberOfImportedDeviceDocuments. With 12 imported documents, the count 12
                // appears in the message.
                ShowMessageShell(View.ParentFormOrSelf, string.Format(View.GetDocumentImportSuccessMessage, uploadResult.NumberOfImportedDeviceDocuments));
            }
            catch (IOException)
            {
                // After a file-in-use error, the method still goes on to the reload below.
                View.ShowErrorMessageFileAlreadyInUse();
            }

            // Reached after success or after an IOException, but not after an import failure.
            LoadDeviceDocumentsFor(_selectedManufacturer); //Reload so new documents are available immediately.
        }

        #endregion

        #region private methods

        /// <summary>
        /// The query is lazy: FileInfo objects are created and file lengths read only when the
        /// caller enumerates it.
        /// </summary>
        private static IEnumerable<FileInfo> GetFileInfoForFilesSmallerThanMaxSizeMb(IEnumerable<string> documentFiles)
        {
            // Each path becomes a FileInfo, and only files at or under the limit pass.
            return documentFiles
                .Select(documentFile => new FileInfo(documentFile))
                .Where(fileInfo => !IsMaxDocumentSizeExceeded(fileInfo));
        }

        /// <summary>
        /// Used both for the first filter and again in each upload action.
        /// </summary>
        private static bool IsMaxDocumentSizeExceeded(FileInfo documentFileInformation)
        {
            // The limit is 5242880 bytes and the test is strictly greater. A file of exactly
            // 5242880 bytes passes, and one of 5242881 bytes is rejected.
            return documentFileInformation.Length > 5242880L;
        }

        /// <summary>
        /// Builds a deferred upload for one file that the progress shell runs later.
        /// </summary>
        private Action CreateSingleAddDocumentAction(FileInfo fileInfo)
        {
            // The closure captures fileInfo, so each action uploads its own file.
            return new Action(() =>
            {
                try
                {
                    // save the last folder used to add a file
                    _userSettings.LastFileDialogPath = fileInfo.DirectoryName;
                    // The folder is saved before the upload starts, so it is kept even if the
                    // upload does not finish.
                    _userSettings.Save();

                    // The size is checked again when the action runs. Length was read during
                    // filtering, so a file only fails here if its cached length was refreshed.
                    if (IsMaxDocumentSizeExceeded(fileInfo))
                    {
                        // The 5 passed to the message matches the byte limit used by
                        // IsMaxDocumentSizeExceeded.
                        View.ShowFileToBigErrorMessage(5);
                        return;
                    }

                    // The Progress instance has no handler attached here, so reported values are
                    // not shown by this presenter.
                    var progress = new Progress<double>();
                    // The document record is created only in the upload callback, once an upload
                    // id exists.
                    _uploadChunkedDocument.Upload(fileInfo.FullName, progress, uploadId =>
                    {
                        AddDeviceDocumentFile(uploadId, fileInfo);
                    });
                }
                catch (Exception)
                { }
            });
        }

        /// <summary>
        /// Creates the server record for an uploaded file and adds it to the visible list.
        /// </summary>
        private void AddDeviceDocumentFile(Guid uploadId, FileInfo fileInfo)
        {
            // The upload id links the new record to the uploaded data; the file name becomes the
            // document name.
            var document = new DeviceDocument
            {
                Description = string.Empty,
                DocumentName = fileInfo.Name,
                UploadIdentifier = uploadId,
                ManufacturerId = _selectedManufacturer.Id.Value
            };

            // The service call comes before the view update, so a throwing call leaves the grid
            // unchanged.
            _deviceDocumentService.AddDocument(document);
            View.Documents.Add(document);
        }

        /// <summary>
        /// Points an existing document at newly uploaded content while keeping the same object and
        /// id.
        /// </summary>
        private void UpdateDeviceDocumentFile(Guid uploadId, FileInfo fileInfo, DeviceDocument document)
        {
            // The selected object is changed in place, so the grid row shows the new name once it
            // is refreshed.
            document.DocumentName = fileInfo.Name;
            document.UploadIdentifier = uploadId;
            document.ManufacturerId = _selectedManufacturer.Id.Value;
            // true is passed here and in ReplaceDocumentUrl, the two paths that replace a
            // document's content.
            _deviceDocumentService.SaveDocument(document , true);
        }

        /// <summary>
        /// Registers all events.
        /// </summary>
        private void RegisterEvents()
        {
            // Edit mode changes only refresh the button states.
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModeChanged);
            // A manufacturer selection elsewhere in the session reloads this view's documents and
            // resets its selection.
            SessionEventAggregator.GetEvent<ManufacturerSelectedEvent>().Subscribe(LoadDeviceDocumentsFor);
        }

        /// <summary>
        /// Unregisters all events.
        /// </summary>
        private void UnregisterEvents()
        {
            // The same handlers are removed that RegisterEvents added.
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModeChanged);
            SessionEventAggregator.GetEvent<ManufacturerSelectedEvent>().Unsubscribe(LoadDeviceDocumentsFor);
        }

        /// <summary>
        /// Receives the result of the manufacturer dialog opened by MoveDocumentsToManufacturer.
        /// </summary>
        private void ManufacturersSelected(List<Manufacturer> manufacturers)
        {
            // Nothing moves unless exactly one manufacturer with an id was chosen; a cancelled
            // dialog or an empty list both end here.
            if (manufacturers == null || manufacturers.Count != 1 || manufacturers[0].Id == null)
            {
                return;
            }

            // The documents come from the view's selection, and the moved documents are taken out
            // of the current manufacturer's list.
            _deviceDocumentService.MoveDocumentsToManufacturer(View.SelectedDocuments, manufacturers[0].Id.Value);
            View.Documents.RemoveRange(View.SelectedDocuments);
        }

        /// <summary>
        /// A null list, meaning nothing selected yet or just after a reload, counts the same as an
        /// empty one.
        /// </summary>
        private bool IsAtLeastOneDocumentSelected()
        {
            return _selectedDocuments != null && _selectedDocuments.Count > 0;
        }

        private bool IsExactlyOneValidDocumentSelected()
        {
            // The single selected document must have an id, since the link, download, replace and
            // detail calls all use it.
            return _selectedDocuments != null && _selectedDocuments.Count == 1 && _selectedDocuments.First().Id != null;
        }

        /// <summary>
        /// Adds a document with a given URL.
        /// </summary>
        /// <param name="documentUri">Document URL to add.</param>
        private void AddDocumentUrl(string documentUri)
        {
            // Both checks must pass: the manufacturer needs an id to own the document, and an
            // empty URL is dropped.
            if (!_selectedManufacturer.Id.HasValue || string.IsNullOrEmpty(documentUri))
            {
                return;
            }

            // A URL document uses the URL as its name and sets DocumentType to "URL" and IsUrl to
            // true; no file is uploaded.
            var deviceDocument = new DeviceDocument
            {
                DocumentType = "URL",
                DocumentName = documentUri,
                ManufacturerId = _selectedManufacturer.Id.Value,
                Description = string.Empty,
                IsUrl = true
            };

            // The service gets the document first, then the view list shows it.
            _deviceDocumentService.AddDocument(deviceDocument);
            View.Documents.Add(deviceDocument);
        }

        /// <summary>
        /// Handles the edit mode changed event.
        /// </summary>
        /// <param name="isEnabled">True if the edit mode was enabled, false if not.</param>
        private void EditModeChanged(bool isEnabled)
        {
            // The new flag is not used here; UpdateViewButtons reads EditMode from the base class.
            UpdateViewButtons();
        }

        /// <summary>
        /// Save the selected entries and updates the view.
        /// </summary>
        /// <param name="devices">The selected devices.</param>
        private void FinishAddDocumentLinks(List<ComposedDevice> devices)
        {
            // Devices must have ids, must not already be in the devices grid and must belong to
            // the selected manufacturer. For 3 dropped devices where one is already linked and one
            // belongs to another manufacturer, a single link is created.
            var deviceDocumentLinks = devices.Where(device => device.Id != null && _selectedDocuments.First().Id != null)
                                            .Where(d => !View.Devices.Select(x => x.Id.Value).Contains(d.Id.Value))
                                            .Where(d => d.ManufacturerId == _selectedManufacturer.Id.Value)
                                            .Select(device => new DeviceDocumentLink()
                                            {
                                                DeviceId = device.Id.Value,
                                                DeviceDocumentId = _selectedDocuments.First().Id.Value
                                            })
                                            .ToList();

            // With no new links, the service, the cache and the grid are all left untouched.
            if (deviceDocumentLinks.Count <= 0)
            {
                return;
            }
            // Update local list.
            _allDocumentLinksOfCurrentManufacturer.AddRange(_deviceDocumentService.AddDocumentLinks(deviceDocumentLinks));

            // Update grid.
            foreach (var device in devices.Where(d => deviceDocumentLinks.Any(l => l.DeviceId == d.Id)))
            {
                // Only devices that received a new link are added, so the grid keeps showing
                // exactly the linked devices.
                View.Devices.Add(device);
            }

            // The local count grows by the number of new links, which keeps the delete-document
            // button disabled while links exist.
            _selectedDocuments.First().NumberOfDeviceDocumentLinks += deviceDocumentLinks.Count;
            // The document grid is not refreshed here, so its shown count updates on the next
            // refresh.
            View.RefreshDevicesGrid();
        }

        /// <summary>
        /// Changes the single selected document into a URL document in place, keeping its id.
        /// </summary>
        private void ReplaceDocumentUrl(string documentUri)
        {
            // The same rules as the add path: exactly one document with an id, and a non-empty
            // URL.
            if (!IsExactlyOneValidDocumentSelected() || string.IsNullOrEmpty(documentUri))
            {
                return;
            }

            // The selected object itself is changed, so the grid shows the new name after refresh
            // without a reload.
            var deviceDocument = _selectedDocuments.First();
            deviceDocument.DocumentType = "URL";
            deviceDocument.DocumentName = documentUri;
            deviceDocument.Description = string.Empty;
            deviceDocument.IsUrl = true;

            // The service is called with true, as in UpdateDeviceDocumentFile.
            _deviceDocumentService.SaveDocument(_selectedDocuments.First(), true);

            View.RefreshDocumentsGrid();
        }

        /// <summary>
        /// Saves details changed in the detail dialog.
        /// </summary>
        private void SaveDocument(DeviceDocument doc)
        {
            // The false flag is the only difference from the replacement saves.
            _deviceDocumentService.SaveDocument(doc , false);
            View.RefreshDocumentsGrid();
        }

        /// <summary>
        /// Loads device documents for the selected manufacturer.
        /// </summary>
        /// <param name="manufacturer">The selected manufacturer.</param>
        private void LoadDeviceDocumentsFor(Manufacturer manufacturer)
        {
            // Every load clears the device and document selections, so no later action works on
            // documents of the previous manufacturer.
            _selectedManufacturer = manufacturer;
            _selectedDevices = null;
            _selectedDocuments = null;

            // Without a manufacturer id the document list is emptied, and the link cache keeps its
            // previous content.
            if (_selectedManufacturer?.Id == null)
            {
                View.Documents = new List<DeviceDocument>();
            }
            else
            {
                // Documents and links are fetched separately; the link cache is later used for
                // link deletion and extended when links are added.
                View.Documents = _deviceDocumentService.LoadDocumentsByManufacturerId(_selectedManufacturer.Id);
                _allDocumentLinksOfCurrentManufacturer = _deviceDocumentService.GetDocumentLinksForManufacturer(_selectedManufacturer.Id.Value);
            }

            // Button states are recomputed because the selection was cleared.
            UpdateViewButtons();
        }

        /// <summary>
        /// Update the view state.
        /// </summary>
        private void UpdateViewButtons()
        {
            // AllowedToUpdate needs the same permission as AllowedToAdd plus a non-null selection,
            // so this value is true exactly when AllowedToAdd is.
            var isAllowedToAddDevices = AllowedToAdd || AllowedToUpdate;

            // The edit-mode toggle shows as checked only when the user is in edit mode and has the
            // permission.
            View.CheckRibbonButtonEditMode(EditMode && isAllowedToAddDevices);
            // Moving needs edit mode, the permission and exactly one document with an id.
            View.EnableMoveDocumentsButton(EditMode && isAllowedToAddDevices && _selectedDocuments != null && _selectedDocuments.Count > 0 && IsExactlyOneValidDocumentSelected());
            View.EnableRibbonButtonEditMode(isAllowedToAddDevices);
            View.EnableShowDocumentButton(IsExactlyOneValidDocumentSelected());

            View.EnableShowDocumentDetailsButton(IsExactlyOneValidDocumentSelected());

            View.EnableAddDocumentButton(EditMode && AllowedToAdd);
            // A document can be deleted only if each selected document has no device links and at
            // least one is selected.
            View.EnableDeleteDocumentButton(EditMode && AllowedToDelete && _selectedDocuments != null && _selectedDocuments.All(d => d.NumberOfDeviceDocumentLinks <= 0) && _selectedDocuments.Count > 0);
            View.EnableReplaceDocumentButton(EditMode && AllowedToUpdate && IsExactlyOneValidDocumentSelected());

            View.EnableAddDocumentDeviceLinkButton(EditMode && AllowedToUpdate && IsExactlyOneValidDocumentSelected());
            View.EnableDeleteDocumentDeviceLinkButton(EditMode && AllowedToUpdate && _selectedDevices != null && _selectedDevices.Count > 0 && IsExactlyOneValidDocumentSelected());
            // Import needs only edit mode and the permission; no document has to be selected.
            View.EnableImportDocumentsButton(EditMode && _selectedManufacturer != null && _selectedManufacturer.HasPermission(ManufacturerPermissionFunction.EditManufacturerDocuments));
        }
        #endregion
    }
}
