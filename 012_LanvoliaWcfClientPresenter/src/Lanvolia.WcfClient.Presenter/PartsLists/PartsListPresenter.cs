/*
 * Presents the parts lists of one node in a session and the items of the selected lists, and runs
 * the actions on them. A node arrives either through the view's NodeDetailParameter on load or
 * later through NodeChangedEvent, and LoadPartsListByNode makes it current and fetches its lists.
 * The current node, the cached selection and EditMode from the base class drive UpdateViewButtons,
 * which almost every action calls again at its end. Other screens open by publishing
 * CreateShellEvent requests tagged with the view's session, and server-side work such as imports,
 * reanalysis and reports is announced with JobCreatedEvent on the session aggregator.
 * RegisterEvents in OnViewLoaded and UnregisterEvents in OnViewCleanup must stay paired.
 */
using Autofac;
using Lanvolia.Common.Helper;
using Lanvolia.WcfClient.Business.Documents;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Jobs;
using Lanvolia.WcfClient.Common.Events.Navigation;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.Partslist;
using Lanvolia.WcfClient.Presenter.PermissionHelper.Devices;
using Lanvolia.WcfClient.Presenter.Properties;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Evlevel.Common.Extensions;
using Multilang = Lanvolia.Common.MultilanguageString;

namespace Lanvolia.WcfClient.Presenter.PartsLists
{
    /// <summary>
    /// Button states come from three things: the current node's permissions, the cached selection
    /// of parts lists, and EditMode, which the base class supplies. When any of these changes,
    /// UpdateViewButtons has to run again.
    /// </summary>
    public class PartsListPresenter : SessionPresenter<IPartsListView>, IPartsListPresenter
    {
        #region Fields
        private readonly IEventAggregator _eventAggregator;
        private readonly IClipboard _clipboard;
        private readonly IDragDrop _dragDrop;
        private readonly IDocumentUploader _documentUploader;
        private readonly IDownloadDocument _downloadDocument;
        private readonly IPartsListService _partsListService;
        private readonly IShowMessage _showMessage;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IPartsListManualDocumentService _partsListManualDocumentService;
        private readonly IPartsListNotificationTaskService _partsListNotificationTaskService;
        private readonly IUserSettings _userSettings;
        private readonly IUniversalApprovalService _universalApprovalService;
        private readonly IUploadChunkedDocument _uploadChunkedDocument;
        private readonly IDeviceListService _deviceListService;
        /// <summary>
        /// Only LoadPartsListByNode assigns this. It stays null until a node arrives, which is why
        /// most permission checks test it for null first.
        /// </summary>
        private Node _currentNode;
        /// <summary>
        /// Holds the result of the last NodeHasAtLeastOneDeviceList call. LoadPartsListByNode
        /// writes it and uses it to enable the compare button, and
        /// CheckIfGetItemsButtonCanBeEnabled rewrites it when not in approved-devices mode.
        /// </summary>
        private bool _currentNodeHasDeviceListsAndUserCanReadStoredStates;
        private readonly IFileWriter _fileWriter;
        private readonly IOpen _open;

        /// <summary>
        /// Starts as an empty list so that the Count checks work before the first selection.
        /// SelectedPartsListsChanged replaces it with the view's list, which is why later checks
        /// also guard against null.
        /// </summary>
        private List<PartsList> _selectedPartsLists = new List<PartsList>();

        #endregion Fields
        #region Constructors

        /// <summary>
        /// Only stores the dependencies; the applicationContextProvider and showMessage arguments
        /// also go to the base class. No event subscriptions exist until OnViewLoaded calls
        /// RegisterEvents.
        /// </summary>
        public PartsListPresenter(
                IApplicationContextProvider applicationContextProvider,
                IClipboard clipboard,
                IDeviceListService deviceListService,
                IDocumentUploader documentUploader,
                IDownloadDocument downloadDocument,
                IDragDrop dragDrop,
                IEventAggregator eventAggregator,
                IFileWriter fileWriter,
                IOpen open,
                IPartsListManualDocumentService partsListManualDocumentService,
                IPartsListNotificationTaskService partsListNotificationTaskService,
                IPartsListService partsListService,
                IShowMessage showMessage,
                IUniversalApprovalService universalApprovalService,
                IUploadChunkedDocument uploadChunkedDocument,
                IUserSettings userSettings)
            : base(applicationContextProvider, showMessage)
        {
            _partsListService = partsListService;
            _showMessage = showMessage;
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
            _clipboard = clipboard;
            _dragDrop = dragDrop;
            _documentUploader = documentUploader;
            _downloadDocument = downloadDocument;
            _partsListManualDocumentService = partsListManualDocumentService;
            _partsListNotificationTaskService = partsListNotificationTaskService;
            _userSettings = userSettings;
            _universalApprovalService = universalApprovalService;
            _uploadChunkedDocument = uploadChunkedDocument;
            _deviceListService = deviceListService;
            _fileWriter = fileWriter;
            _open = open;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Adding needs both the node permission and a node that allows CAE assignment. With no
        /// node it is false.
        /// </summary>
        private bool UserIsAllowedToAddPartsList
        {
            get
            {
                return
                    _currentNode != null &&
                    _currentNode.HasPermission(NodePermissionFunction.AddPartsList) &&
                    _currentNode.AllowAssignmentToCae;
            }
        }

        /// <summary>
        /// This requires a selection list object but not a non-empty one. UpdateViewButtons adds
        /// the count check itself.
        /// </summary>
        private bool UserIsAllowedToDeletePartsList
        {
            get
            {
                return
                   _currentNode != null &&
                   _selectedPartsLists != null &&
                   _currentNode.HasPermission(NodePermissionFunction.DeletePartsList);
            }
        }

        /// <summary>
        /// Like the delete check, it only tests that the selection list exists. Callers combine it
        /// with EditMode, and with a count of exactly one where a single list is needed.
        /// </summary>
        private bool UserIsAllowedToUpdatePartsList
        {
            get
            {
                return
                    _currentNode != null &&
                    _selectedPartsLists != null &&
                    _currentNode.HasPermission(NodePermissionFunction.UpdatePartsList);
            }
        }

        /// <summary>
        /// True when any one of add, delete or update is granted. UpdateViewButtons uses it to
        /// decide whether the edit-mode ribbon toggle is enabled and may show as checked.
        /// </summary>
        private bool UserHasAtLeastOneEditPermissionForPartsLists
        {
            get
            {
                return
                    _currentNode.HasPermission(NodePermissionFunction.AddPartsList) ||
                    _currentNode.HasPermission(NodePermissionFunction.DeletePartsList) ||
                    _currentNode.HasPermission(NodePermissionFunction.UpdatePartsList);
            }
        }

        #endregion Properties

        #region IPartslistPresenter Members

        /// <summary>
        /// Delegates to the base class helper, which is named for setting the mode and sending the
        /// change event. This presenter refreshes its buttons in EditModusChanged, its
        /// EditModeChangedEvent handler.
        /// </summary>
        public void ChangeEditMode(bool enable)
        {
            SetEditModeAndSendEditModeChangedEvent(enable);
        }

        /// <summary>
        /// Works only for exactly one selected list that has an Id. Any other selection skips
        /// straight to the button refresh.
        /// </summary>
        public void ComparePartsListToDevicesList()
        {
            if (_selectedPartsLists != null &&
                _selectedPartsLists.Count == 1)
            {
                var partsList = _selectedPartsLists[0];
                if (partsList.Id != null)
                {
                    var deviceListSelection = new SelectDeviceListParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        NodeId = _currentNode.Id.GetValueOrDefault()
                    };

                    // Right after Publish returns, the code reads DeviceList from the same
                    // parameter object. It therefore relies on the selection shell having written
                    // the chosen device list into deviceListSelection by then; null means nothing
                    // was chosen.
                    _eventAggregator.GetEvent<CreateShellEvent>()
                                    .Publish(new CreateShellRequest
                                    {
                                        SessionId = View.CurrentSessionId,
                                        ShellName = ShellCreatorNames.SelectStoredDevicesStateShell,
                                        Parameter = deviceListSelection
                                    });

                    if (deviceListSelection.DeviceList != null)
                    {
                        ShowCompareToDeviceListResult(deviceListSelection.DeviceList, partsList.Id.Value);
                    }
                }
            }

            // Runs whether or not a comparison took place.
            UpdateViewButtons();
        }

        public void DeleteSelectedPartsLists()
        {
            // Stops if nothing is selected, if any selected list has no Id yet, or if the user
            // declines the confirmation, which lists the selected names.
            if (View.SelectedPartsLists == null || View.SelectedPartsLists.Any(p => p.Id == null) ||
                !View.AskIfSelectedPartslistsShouldReallyBeDeleted(View.SelectedPartsLists.Select(p => p.PartsListName).ToList()))
            {
                return;
            }

            DeleteAndRemoveSelectedPartsLists();
        }

        /// <summary>
        /// Example: current node 5 with item.NodeId 5 gives Direct; with item.NodeId 3 it gives
        /// FromUpper. A null item or a node without an Id gives Undefined.
        /// </summary>
        public LevelIndicator GetLevelIndicator(PartsList item)
        {
            if (NoLevelIndicatorCanBeDeterminedFor(item) || !_currentNode.Id.HasValue)
            {
                return LevelIndicator.Undefined;
            }

            if (_currentNode.Id.Value != item.NodeId)
            {
                return LevelIndicator.FromUpper;
            }

            return LevelIndicator.Direct;
        }

        /// <summary>
        /// The file is uploaded in chunks, and the upload calls the lambda with its upload id so
        /// the server imports from that upload into the current node. The fileName parameter plays
        /// no part here; everything comes from filePath.
        /// </summary>
        public void ImportPartsListFromExcel(string fileName, string filePath)
        {
            // Only the IOException path clears this flag. The early return inside the try also
            // skips the job event, because it leaves the whole method.
            var showJobCreatedMessage = true;
            try
            {
                if (_currentNode?.Id == null)
                {
                    return;
                }

                // Remembers the folder of the chosen file so the next file dialog can open there.
                _userSettings.LastFileDialogPath = new FileInfo(filePath).Directory.FullName;
                _userSettings.Save();

                var fileInfo = new FileInfo(filePath);

                _userSettings.LastFileDialogPath = fileInfo.DirectoryName;
                _userSettings.Save();

                var progressHandler = new Progress<double>();

                // The lambda reads _currentNode.Id.Value when Upload invokes it, not when it is
                // created. If the node changes in between, the import goes to the node that is
                // current at that moment.
                _uploadChunkedDocument.Upload(fileInfo.FullName, progressHandler,
                                              uploadId => _partsListService.ImportPartsList(fileInfo.FullName, _currentNode.Id.Value, uploadId));
            }
            catch (IOException)
            {
                // An IOException, for example a file still held open by another program, shows the
                // file-in-use message and suppresses the job-created event.
                View.ShowErrorMessageFileAlreadyInUse();
                showJobCreatedMessage = false;
            }

            if (showJobCreatedMessage)
            {
                PublishJobCreatedEvent(JobType.PartsListExcelImportVersion2);
            }
        }

        /// <summary>
        /// Subscribes before loading so that node, edit-mode and save events are handled from the
        /// start. It then loads the node passed in a NodeDetailParameter, if there is one, and
        /// finally runs the base load.
        /// </summary>
        public override void OnViewLoaded()
        {
            RegisterEvents();

            if ((Parameter as NodeDetailParameter)?.Node != null)
            {
                LoadPartsListByNode(((NodeDetailParameter)Parameter).Node);
            }

            base.OnViewLoaded();
        }

        public override void OnViewCleanup()
        {
            // Removes every subscription made in RegisterEvents, so the clipboard and session
            // events stop calling into this presenter once its view is cleaned up.
            UnregisterEvents();
            base.OnViewCleanup();
        }

        /// <summary>
        /// Sends the Ids of all selected lists in one call and disables the button. The job type
        /// depends on the count: one list gives ReanalyzePartsList, three lists give
        /// ReanalyzeMultiplePartsLists.
        /// </summary>
        public void ReanalyzeAndValidatePartsList()
        {
            if (_selectedPartsLists.Count <= 0)
            {
                return;
            }

            _partsListService.ReanalyzeAndValidateMultiplePartsLists(_selectedPartsLists.Select(x => x.Id.Value));
            View.DisableReanalyzeButton();
            PublishJobCreatedEvent(_selectedPartsLists.Count == 1 ? JobType.ReanalyzePartsList : JobType.ReanalyzeMultiplePartsLists);
        }

        /// <summary>
        /// Caches the view's selection and refreshes the buttons at once. It then awaits the
        /// get-items check, which may query device lists on a worker thread. The item grid is
        /// cleared only after that await, so earlier items stay visible until the check finishes.
        /// </summary>
        public async void SelectedPartsListsChanged()
        {
            _selectedPartsLists = View.SelectedPartsLists;
            UpdateViewButtons();

            View.EnableGetItemsButton(await CheckIfGetItemsButtonCanBeEnabled());
            View.ClearPartsListItemsGrid();
        }

        public void ShowPartsListDetailView(PartsList partsList)
        {
            // The detail shell opens in edit mode only when this presenter is in edit mode and the
            // user may update. Switching modes there depends only on the update permission.
            _eventAggregator.GetEvent<CreateShellEvent>()
                            .Publish(new CreateShellRequest
                            {
                                SessionId = View.CurrentSessionId,
                                ShellName = ShellCreatorNames.PartsListDetail,
                                Parameter = new PartsListDetailParameter
                                {
                                    CallingForm = View.ParentFormOrSelf,
                                    PartsList = partsList,
                                    EditMode = EditMode && UserIsAllowedToUpdatePartsList,
                                    AllowSwitchEditMode = UserIsAllowedToUpdatePartsList,
                                }
                            });
        }

        public void SelectedPartsListItemsChanged()
        {
            // Item selection affects the device, copy, approval and task buttons, so all buttons
            // are recomputed.
            UpdateViewButtons();
        }

        public void CopySelectedDevices()
        {
            // With nothing selected the helper returns null and nothing is copied.
            var devicesForClipboard = GetDevicesForClipboard();
            if (devicesForClipboard != null)
            {
                _clipboard.Copy(devicesForClipboard);
            }
        }

        public void StartDragDropAction()
        {
            // Set before Drag so that this drag is offered with moving disallowed.
            _dragDrop.IsAllowedToMove = false;
            _dragDrop.Drag(GetDevicesForClipboard(), null);
        }

        /// <summary>
        /// Uses the first selected item; the request-new-device button's permission helper decides
        /// when this is reachable.
        /// </summary>
        public void RequestNewDeviceFromUnknownImportedDevice()
        {
            var partsListItem = View.SelectedPartsListItems[0];

            // The same imported description goes under all four language keys, so the new-device
            // request shows text whichever of these languages it reads.
            var description = new Multilang
            {
                ["de"] = partsListItem.ImportDescription,
                ["en"] = partsListItem.ImportDescription,
                ["hu"] = partsListItem.ImportDescription,
                ["fr"] = partsListItem.ImportDescription,
            };

            _eventAggregator.GetEvent<CreateShellEvent>()
                            .Publish(new CreateShellRequest
                            {
                                SessionId = View.CurrentSessionId,
                                ShellName = ShellCreatorNames.TaskRequestNewDevice,
                                Parameter = new TaskRequestNewDeviceParameter
                                {
                                    Node = _currentNode,
                                    CallingForm = View.ParentFormOrSelf,
                                    ComposedDevice = new ComposedDevice
                                    {
                                        ArticleNumber = partsListItem.ImportArticleNumber,
                                        ArticleType = partsListItem.ImportArticleType,
                                        Description = description,
                                        ManufacturerName = partsListItem.ConsolidatedManufacturerName
                                    }
                                }
                            });
        }

        public void AddPartsListManualDocument()
        {
            // Passes the view's file picker and oversize-error callback, then
            // AddPartsListManualDocumentFile as the step that runs with the upload id once the
            // file is uploaded. The final argument is the limit given to the uploader.
            _documentUploader.UploadDocument(View.SelectDocumentFile, View.ShowFileToBigErrorMessage, AddPartsListManualDocumentFile, 104857600);
        }

        public void ShowPartsListManualDocument()
        {
            // Expects exactly one selected list; the show-document button is enabled only for a
            // single selection that has a document. A failed download shows a message shell with
            // the view's error text.
            var manual = _partsListManualDocumentService.GetManualDocumentOfPartsList(_selectedPartsLists[0].Id.Value);

            _downloadDocument.GetDataAndShowDocument(manual, () =>
                ShowMessageShell(View, View.GetDownloadErrorMessage()));
        }

        /// <summary>
        /// Asks first, using the document name. After the server delete, HasDocument is cleared
        /// locally so the grid and the show and delete document buttons update without reloading
        /// the lists.
        /// </summary>
        public void DeletePartsListManualDocument()
        {
            if (!View.AskIfDocumentShouldReallyBeDeleted(_selectedPartsLists[0].PartsListManualDocumentName))
            {
                return;
            }

            _partsListManualDocumentService.DeleteManualDocumentOfPartsList(_selectedPartsLists[0].Id.Value);
            _selectedPartsLists[0].HasDocument = false;
            View.RefreshPartsListGrid();

            UpdateViewButtons();
        }

        /// <summary>
        /// Requests a PDF report for the whole current node in the user's data and GUI languages. A
        /// node without an Id does nothing. The report is produced as a server job, so a job event
        /// and a processing message follow.
        /// </summary>
        public void DownloadStatusReport()
        {
            if (_currentNode?.Id == null)
            {
                return;
            }

            _partsListService.CreatePartsListReportAsPdf(
                _applicationContextProvider.User.ConfigData.Custom.DataLanguage,
                _applicationContextProvider.User.ConfigData.Custom.GuiLanguage,
                _currentNode.Id.Value);

            PublishJobCreatedEvent(JobType.ReanalyzePartsList);
            _showMessage.Show(View.ParentFormOrSelf, StringResources.SpecialJobIsBeingProcessed);
        }

        /// <summary>
        /// Uses the view's selection directly rather than the cached field and fills the item grid,
        /// handling the too-many-items case inside the helper.
        /// </summary>
        public void ComparePartsListToApprovedDevices()
        {
            ShowPartsListItemsByPartlists(View.SelectedPartsLists);
            UpdateViewButtons();
        }

        /// <summary>
        /// Re-evaluates the get-items button, because its rule depends on the comparison mode: any
        /// selection for approved devices, exactly one list with device lists otherwise.
        /// </summary>
        public async void ComparisonModeChanged()
        {
            View.EnableGetItemsButton(await CheckIfGetItemsButtonCanBeEnabled());
        }

        public void ClearPartsListItems()
        {
            View.ClearPartsListItemsGrid();
        }

        /// <summary>
        /// Fetches the template for the chosen Excel version in the user's GUI language, writes the
        /// bytes to fileName, and opens that file only when asked.
        /// </summary>
        public void DownloadPartsListExcelTemplate(string fileName, ExcelVersion excelVersion, bool openExportedFile)
        {
            var templateInformation = new PartsListTemplateInformation
            {
                ExcelVersion = excelVersion,
                GuiLanguage = _applicationContextProvider.User.ConfigData.Custom.GuiLanguage
            };

            var template = _partsListService.DownloadPartsListImportTemplate(templateInformation);
            _fileWriter.SaveBinaryFile(fileName, template);

            if (openExportedFile)
            {
                _open.File(fileName);
            }
        }

        public string GetLastOpenFileDialogPath()
        {
            // The Excel import writes this setting as well, so the value reflects whichever dialog
            // or import ran last.
            return _userSettings.LastFileDialogPath;
        }

        public void SetLastOpenFileDialogPath(string pathName)
        {
            _userSettings.LastFileDialogPath = pathName;
            _userSettings.Save();
        }

        public bool DeviceIsApproved(PartsListItem partsListItem)
        {
            // A null item or a null KindOfApproval gives false, and so does None; any other kind
            // counts as approved.
            return partsListItem?.KindOfApproval != null && partsListItem.KindOfApproval != KindOfApproval.None;
        }

        public void ShowUniversalApprovalDetails()
        {
            // The id is stored as text, with the angle brackets stripped before parsing: "<42>"
            // becomes 42. int.Parse throws if what remains is not a number.
            var universalApprovalId = int.Parse(View.SelectedPartsListItems.First().UniversalApprovalId.TrimStart("<").TrimEnd(">"));

            UniversalApproval universalApproval = null;

            try
            {
                universalApproval = _universalApprovalService.GetUniversalApprovalById(universalApprovalId);
            }
            catch (UniversalApprovalDoesNotExistAnymoreException)
            {
                // If the approval no longer exists, the first history entry supplies the approval
                // object. With no history it stays null.
                var history = _universalApprovalService.GetHistoryForUniversalApproval(universalApprovalId);
                universalApproval = history
                                        .FirstOrDefault()
                                        ?.UniversalApproval;
            }

            // An approval tied to a node gets the editable detail parameter. One without a node,
            // or a null one, gets the read-only history parameter.
            var detailParameter = universalApproval != null && universalApproval.ApprovedInNodeId != null
                                        ? CreateUniversalApprovalDetailParameter(universalApproval, universalApprovalId)
                                        : CreateUniversalApprovalHistoryDetailParameter(universalApproval, universalApprovalId);

            _eventAggregator.GetEvent<CreateShellEvent>()
                                            .Publish(new CreateShellRequest
                                            {
                                                SessionId = View.CurrentSessionId,
                                                ShellName = ShellCreatorNames.UniversalApprovalDetail,
                                                Parameter = detailParameter
                                            });
        }

        public void CreatePartsListNotification()
        {
            // All selected Ids go to the service in one call, followed by a confirmation message.
            _partsListNotificationTaskService.CreateMultiplePartsListNotificationTasks(View.SelectedPartsLists
                                                                                              .Select(x => x.Id.Value));

            _showMessage.Show(View.ParentFormOrSelf, StringResources.PartsListNotificationWasCreated);
        }

        #endregion IPartslistPresenter Members

        #region Helper Methods

        /// <summary>
        /// Jobs are announced on the session aggregator from the base class, while shell requests
        /// go through the injected aggregator carrying the session id.
        /// </summary>
        private void PublishJobCreatedEvent(JobType jobType)
        {
            SessionEventAggregator.GetEvent<JobCreatedEvent>()
                                  .Publish(jobType);
        }

        /// <summary>
        /// Runs after the upload finishes. For "manual.pdf" the document is named "manual.pdf" with
        /// type "pdf", the dot removed. It attaches to the first selected list and updates that
        /// list's local flags so the buttons reflect the new document.
        /// </summary>
        private void AddPartsListManualDocumentFile(Guid uploadId, FileInfo fileInfo)
        {
            var manualDocument = new PartsListManualDocument
            {
                Description = string.Empty,
                DocumentName = fileInfo.Name,
                UploadIdentifier = uploadId,
                DocumentType = fileInfo.Extension.TrimStart('.')
            };

            _partsListManualDocumentService.AddManualDocumentToPartsList(_selectedPartsLists[0].Id.Value, manualDocument);

            _selectedPartsLists[0].HasDocument = true;
            _selectedPartsLists[0].PartsListManualDocumentName = fileInfo.Name;
            View.RefreshPartsListGrid();

            UpdateViewButtons();
        }

        /// <summary>
        /// Builds a one-entry browse list starting at position 1. Switching to edit is allowed only
        /// if the user holds UpdateStoredApprovedDevices on the node where the approval was
        /// granted.
        /// </summary>
        private UniversalApprovalDetailParameter CreateUniversalApprovalDetailParameter(UniversalApproval universalApproval, int universalApprovalId)
        {
            return new UniversalApprovalDetailParameter
            {
                CallingForm = Parameter.CallingForm,
                CurrentBrowsePosition = 1,
                UniversalApproval = universalApproval,
                DeviceIdsToBrowse = new List<DeviceIdWithKindOfDeviceToBrowse>
                {
                    new DeviceIdWithKindOfDeviceToBrowse { Id = universalApprovalId, KindOfDevice = KindOfDevice.UniversalApproval }
                },
                EditMode = EditMode,
                OriginalComposedDevices = universalApproval.AsList<ComposedDevice>(),
                AllowSwitchEditMode = universalApproval.ApprovedInNodePermissionsForCurrentUser.Contains(NodePermissionFunction.UpdateStoredApprovedDevices),
                IsNewUniversalApproval = false
            };
        }

        /// <summary>
        /// Returns the history subtype through the base type, with edit mode and mode switching
        /// both off, so the detail shell is read-only.
        /// </summary>
        private UniversalApprovalDetailParameter CreateUniversalApprovalHistoryDetailParameter(UniversalApproval universalApproval, int universalApprovalId)
        {
            return new UniversalApprovalHistoryParameter
            {
                CallingForm = Parameter.CallingForm,
                CurrentBrowsePosition = 1,
                UniversalApproval = universalApproval,
                DeviceIdsToBrowse = new List<DeviceIdWithKindOfDeviceToBrowse>
                {
                    new DeviceIdWithKindOfDeviceToBrowse { Id = universalApprovalId, KindOfDevice = KindOfDevice.UniversalApproval }
                },
                EditMode = false,
                OriginalComposedDevices = universalApproval.AsList<ComposedDevice>(),
                AllowSwitchEditMode = false,
                IsNewUniversalApproval = false
            };
        }

        /// <summary>
        /// Both checks run on a worker thread. Because of &amp;&amp;, the permission is checked
        /// only when the node has device lists.
        /// </summary>
        private async Task<bool> NodeHasAtLeastOneDeviceList(int nodeId)
        {
            return await Task.Run(() =>
                _deviceListService.HasDeviceListsForNode(nodeId) &&
                _currentNode.HasPermission(NodePermissionFunction.ReadPartsList)
            );
        }

        /// <summary>
        /// Example: in approved-devices mode three selected lists give true. In device-list mode
        /// three give false, and one gives true only if the node has device lists and the user can
        /// read parts lists.
        /// </summary>
        private async Task<bool> CheckIfGetItemsButtonCanBeEnabled()
        {
            if (View.IsInCompareToApprovedDevicesMode)
            {
                return _selectedPartsLists.Count > 0;
            }

            // Also refreshes the cached flag that LoadPartsListByNode uses for the compare button.
            _currentNodeHasDeviceListsAndUserCanReadStoredStates = await NodeHasAtLeastOneDeviceList(_currentNode.Id.Value);
            return _currentNodeHasDeviceListsAndUserCanReadStoredStates && _selectedPartsLists.Count == 1;
        }

        private void RegisterEvents()
        {
            // Each subscription here needs its matching removal in UnregisterEvents.
            _clipboard.ClipboardContentChanged += Clipboard_ContentChanged;
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<NodeChangedEvent>().Subscribe(LoadPartsListByNode);
            SessionEventAggregator.GetEvent<NavigateToPartslistEvent>().Subscribe(NavigateToPartslistById);
            SessionEventAggregator.GetEvent<PartsListSavedEvent>().Subscribe(PartsListSaved);
        }

        private void UnregisterEvents()
        {
            _clipboard.ClipboardContentChanged -= Clipboard_ContentChanged;
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<NodeChangedEvent>().Unsubscribe(LoadPartsListByNode);
            SessionEventAggregator.GetEvent<NavigateToPartslistEvent>().Unsubscribe(NavigateToPartslistById);
            SessionEventAggregator.GetEvent<PartsListSavedEvent>().Unsubscribe(PartsListSaved);
        }

        private bool NoLevelIndicatorCanBeDeterminedFor(PartsList item)
        {
            // Both a missing item and a current node without an Id make the level undeterminable.
            return item == null || _currentNode?.Id == null;
        }

        private void DeleteAndRemoveSelectedPartsLists()
        {
            // Deletes on the server first, then removes the same objects from the view's list so
            // the grid matches without reloading.
            _partsListService.DeletePartsLists(View.SelectedPartsLists);
            View.PartslistLists
                .RemoveRange(View.SelectedPartsLists);
        }

        private void PartsListSaved(PartsList partsList)
        {
            // Moves to the saved list only if a list with the same Id is currently loaded. Lists
            // without an Id never match.
            if (View.PartslistLists.Any(p => p.Id.HasValue && partsList.Id.HasValue && p.Id.Value == partsList.Id.Value))
            {
                View.MoveToPartsList(partsList);
            }
        }

        private DevicesClipboard GetDevicesForClipboard()
        {
            // Returns null when no items are selected. Otherwise the items are cast to
            // ComposedDevice and de-duplicated by Id, so two rows for the same device give one
            // clipboard entry.
            return View.SelectedPartsListItems == null || View.SelectedPartsListItems.Count <= 0
                       ? null
                       : new DevicesClipboard
                       {
                           ComposedDevices = View.SelectedPartsListItems
                               .Cast<ComposedDevice>()
                               .Distinct(d => d.Id)
                               .ToList()
                       };
        }

        private void Clipboard_ContentChanged(object sender, EventArgs eventArgs)
        {
            // Clipboard changes can affect button states, so every button is recomputed.
            UpdateViewButtons();
        }

        private void EditModusChanged(bool value)
        {
            UpdateViewButtons();
        }

        private void ShowPartsListItemsByPartlists(List<PartsList> lists)
        {
            try
            {
                // Fills the item grid; if the server reports too many items, the grid keeps its
                // old content and a message shows the allowed maximum instead.
                View.PartslistItems = GetPartsListItemsByPartsLists(lists);
            }
            catch (QueryReturnsTooManyPartsListItemsException generatorEx)
            {
                var message = string.Format(
                    StringResources.LID_TooManyPartsListItemsInResult,
                    generatorEx.MaximalAmountOfPartsListItems);

                ShowMessageShell(
                    View.ParentFormOrSelf,
                    message);
            }
        }

        private List<PartsListItem> GetPartsListItemsByPartsLists(List<PartsList> lists)
        {
            // A null list yields an empty result, still passed through the localization step.
            var partsListItems = new List<PartsListItem>();
            if (lists != null)
            {
                // Representation mode picks parts-list shape or order-list shape, and resolved
                // display mode is passed through unchanged.
                partsListItems = View.IsInPartsListRepresentationMode()
                    ? _partsListService.GetPartsListsItemsForPartsLists(lists, View.IsInResolvedDisplayMode()).ToList()
                    : _partsListService.GetPartsListsItemsForPartsListsAsOrderList(lists, View.IsInResolvedDisplayMode()).ToList();
            }

            // Replaces each item's multilingual import denomination with only the text for the
            // user's data language.
            partsListItems
                .ForEach(x => 
                x.ImportDenomination = new Multilang(x.ImportDenomination)[_applicationContextProvider.User.ConfigData.Custom.DataLanguage]);

            return partsListItems;
        }

        /// <summary>
        /// Accepts a null node: it is stored as current, the Excel button is disabled and the list
        /// is left alone. For a node with an Id, the selection handler runs before the new lists
        /// are set, clearing the item grid.
        /// </summary>
        private async void LoadPartsListByNode(Node node)
        {
            _currentNode = node;
            if (node?.Id != null)
            {
                SelectedPartsListsChanged();
                View.PartslistLists = _partsListService.LoadPartsLists(node.Id.Value);

                // Sets a node-type-specific help topic; other node types keep whatever topic the
                // view already has.
                if (_currentNode.NodeType.IsMflItem())
                {
                    View.SetHelpTopic("_mfl");
                }
                else if (_currentNode.NodeType.IsProjectItem())
                {
                    View.SetHelpTopic("_project");
                }
            }
            else
            {
                View.EnableAddFromExcelButton(false);
            }

            if (_currentNode?.Id != null)
            {
                // The awaited check runs on a worker thread; the compare and other buttons are set
                // after it completes.
                _currentNodeHasDeviceListsAndUserCanReadStoredStates = await NodeHasAtLeastOneDeviceList((int)_currentNode.Id);
            }

            View.EnableCompareToDeviceListButton(_currentNodeHasDeviceListsAndUserCanReadStoredStates);
            UpdateViewButtons();
        }

        private void NavigateToPartslistById(int partslistId)
        {
            if (View.PartslistLists != null)
            {
                // Passes null to the view when no loaded list has that Id. SingleOrDefault throws
                // if two loaded lists share the Id.
                View.MoveToPartsList(View.PartslistLists.SingleOrDefault(p => p.Id.HasValue && p.Id.Value == partslistId));
            }
        }

        private void ShowCompareToDeviceListResult(DeviceList deviceList, int partsListId)
        {
            // Needs exactly one selected list with an Id and a device list with an Id; otherwise
            // the grid is left unchanged.
            if (SelectionIsNotValidForPartsListComparisonToStoredState(deviceList))
            {
                return;
            }

            var partsListItems = new List<PartsListItem>();
            if (deviceList.Id != null)
            {
                // Same representation-mode split as GetPartsListItemsByPartsLists, but the items
                // come from validating the parts list against the stored device list.
                partsListItems = View.IsInPartsListRepresentationMode()
                    ? _partsListService.ValidatePartsListWithDeviceListAsPartsList(partsListId, deviceList.Id.Value).ToList()
                    : _partsListService.ValidatePartsListWithDeviceListAsOrderList(partsListId, deviceList.Id.Value).ToList();
            }

            // Localizes the import denomination to the data language, as
            // GetPartsListItemsByPartsLists does.
            partsListItems
                .ForEach(x =>
                    x.ImportDenomination = new Multilang(x.ImportDenomination)[_applicationContextProvider.User.ConfigData.Custom.DataLanguage]);

            View.PartslistItems = partsListItems;
        }

        private bool SelectionIsNotValidForPartsListComparisonToStoredState(DeviceList deviceList)
        {
            // A null device list or one without an Id also counts as invalid.
            return _selectedPartsLists == null ||
                _selectedPartsLists.Count != 1 ||
                _selectedPartsLists[0].Id == null ||
                deviceList?.Id == null;
        }

        private void UpdateViewButtons()
        {
            // Recomputes every ribbon button from the current node, the selection and EditMode.
            // The edit toggle is enabled by permission alone and shown checked only while editing
            // with permission.
            var userIsAllowedToEditPartsListsAtAll = UserHasAtLeastOneEditPermissionForPartsLists;

            View.CheckRibbonButtonEditMode(EditMode && userIsAllowedToEditPartsListsAtAll);
            View.EnableRibbonButtonEditMode(userIsAllowedToEditPartsListsAtAll);

            View.EnableShowPartsListDetailButton(_selectedPartsLists != null && _selectedPartsLists.Count == 1);

            // The permission helpers take the selected items as Device objects.
            var selectedDevices = View.SelectedPartsListItems
                .Cast<Device>()
                .ToList();

            View.EnableRequestNewDeviceButton(HasPermissionForRequestNewDeviceTask.Apply(_applicationContextProvider, selectedDevices));
            View.EnableRequestDeviceTaskButton(HasPermissionForDeviceTask.Apply(_applicationContextProvider, selectedDevices));
            View.EnableRequestProjectApprovalButton(HasPermissionForRequestProjectApprovalTask.Apply(_applicationContextProvider, selectedDevices));
            View.EnableRequestMflApprovalButton(HasPermissionForRequestMflApprovalTask.Apply(_applicationContextProvider, selectedDevices));

            // Copying needs at least one item, and every selected item must refer to a stored
            // device through DeviceId.
            View.EnableCopyDevicesButton(
                View.SelectedPartsListItems.Count != 0 &&
                View.SelectedPartsListItems.All(i => i.DeviceId.HasValue));

            // The approval button needs exactly one item with a non-empty approval id, which is
            // the input ShowUniversalApprovalDetails parses.
            View.EnableShowUniversalApprovalButton(View.SelectedPartsListItems.Count == 1 &&
                !string.IsNullOrEmpty(View.SelectedPartsListItems.First().UniversalApprovalId));

            View.EnableAddDocumentButton(EditMode && UserIsAllowedToUpdatePartsList &&
                _selectedPartsLists != null && _selectedPartsLists.Count == 1);

            View.EnableShowDocumentButton(_selectedPartsLists != null && _selectedPartsLists.Count == 1 && _selectedPartsLists[0].HasDocument);

            View.EnabledDeleteDocumentButton(EditMode && UserIsAllowedToUpdatePartsList &&
                _selectedPartsLists != null && _selectedPartsLists.Count == 1 && _selectedPartsLists[0].HasDocument);

            View.EnableAddFromExcelButton(EditMode && UserIsAllowedToAddPartsList);
            View.EnableDeletePartsListButton(EditMode && UserIsAllowedToDeletePartsList && _selectedPartsLists != null && _selectedPartsLists.Count >= 1);

            // Reanalyze and notification read the view's current selection for the count, while
            // the other buttons use the cached field.
            var partsListAndNodeSelected = _selectedPartsLists != null && _currentNode != null;
            View.EnableReanalayzePartsList(partsListAndNodeSelected && EditMode &&
                View.SelectedPartsLists != null && View.SelectedPartsLists.Count > 0);
            View.EnableCreatePartsListNotificationButton(partsListAndNodeSelected && EditMode &&
                View.SelectedPartsLists != null && View.SelectedPartsLists.Count > 0);
        }

        #endregion Helper Methods
    }
}
