/*
 * Wires the device detail view to the client services. The device itself lives in the view, and
 * every read and write goes through View.ComposedDevice. Dialogs (localize, input, manufacturer
 * detail) are opened by publishing CreateShellEvent on the global aggregator, while changes come
 * back on the session aggregator. Duplicate and similar-article checks run on background tasks.
 * The device's data portal file is uploaded, downloaded and deleted here, with its four buttons
 * kept in step through UpdateEplanDataPortalDocumentsButtons. Drag and drop adds plain devices to
 * a device group. Editing is allowed only while EditModeIsEnabled holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lanvolia.Common;
using Lanvolia.WcfClient.Business.Documents;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interaction;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.TypeDescriptors;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Lanvolia.WcfClient.Presenter.Properties;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Devices
{
    /// <summary>
    /// The data part of the device detail: manufacturer, device class and type, multilanguage texts,
    /// lock and error reasons, documents, the EPLAN data portal file and the device group items dragged in.
    /// </summary>
    public class DeviceDetailControlPresenter : SessionPresenter<IDeviceDetailControlView>, IDeviceDetailControlPresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly IComposedDeviceService _composedDeviceService;
        private readonly IManufacturerCatalogService _manufacturerCatalogService;
        private readonly IEplanDataPortalDocumentService _eplanDataPortalDocumentService;
        private readonly IUploadChunkedDocument _uploadChunkedDocument;
        private readonly IDownloadDocument _downloadDocument;
        private readonly IUserSettings _userSettings;
        private readonly IDragDrop _dragDrop;
        /// <summary>
        /// Callback of the localize shell currently open; set by EditMultilanguageString before
        /// publishing, null for the read-only type name.
        /// </summary>
        private Action<MultilanguageString> _languageStringModified;

        public DeviceDetailControlPresenter(
            IApplicationContextProvider applicationContextProvider,
            IShowMessage showMessage,
            IEventAggregator eventAggregator,
            IComposedDeviceService composedDeviceService,
            IManufacturerCatalogService manufacturerCatalogService,
            IEplanDataPortalDocumentService eplanDataPortalDocumentService,
            IUploadChunkedDocument uploadChunkedDocument,
            IDownloadDocument downloadDocument,
            IUserSettings userSettings,
            IDragDrop dragDrop)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
            _composedDeviceService = composedDeviceService;
            _manufacturerCatalogService = manufacturerCatalogService;
            _eplanDataPortalDocumentService = eplanDataPortalDocumentService;
            _uploadChunkedDocument = uploadChunkedDocument;
            _downloadDocument = downloadDocument;
            _userSettings = userSettings;
            _dragDrop = dragDrop;
        }

        #region Properties

        public ComposedDevice ComposedDevice
        {
            get { return View.ComposedDevice; }
            set { View.ComposedDevice = value; }
        }

        public List<DeviceClass> DeviceClasses { get; set; }

        public List<DeviceDocumentLink> DocumentLinks { get; set; }

        /// <summary>
        /// False when the user has no config data or no OEM; otherwise the OEM's
        /// UpdateDeviceProperties permission decides.
        /// </summary>
        public bool HasUpdateDevicePropertiespermission
        {
            get
            {
                var oem = _applicationContextProvider.User.ConfigData == null ? null : _applicationContextProvider.User.ConfigData.Oem;
                return oem != null && oem.HasPermission(NodePermissionFunction.UpdateDeviceProperties);
            }
        }

        public bool EditModeIsEnabled
        {
            get { return EditMode && !View.IsReadOnly; }
        }

        public DevicesClipboard DragDropContent
        {
            // Peek leaves the content on the drag source; DoDragDrop calls Drop only after adding
            // the items.
            get { return _dragDrop.Peek<DevicesClipboard>(); }
        }

        public bool DevicesAreFromDevicesCart
        {
            get { return _dragDrop.DevicesAreFromDevicesCart; }
        }

        #endregion

        #region Methods

        public override void OnViewLoaded()
        {
            // OEM-specific properties are shown to users who may either update or read them.
            View.ShowOemSpecificDeviceProperties = HasUpdateDevicePropertiespermission || IsAllowedToReadOemSpecificProperties();
            UpdateEplanDataPortalDocumentsButtons();
            base.OnViewLoaded();
        }

        public Task<bool> CheckDoubleManufacturerAndArticlenumberAsync(Manufacturer manufacturer, string articleNumber, CancellationToken cancellationToken)
        {
            // The id is read on the calling thread, before the task runs; null for an unsaved
            // device.
            var deviceId = ComposedDevice == null ? null : ComposedDevice.Id;
            // False without a service call when the manufacturer is unsaved or the article number
            // is blank. The token only keeps the task from starting if it is already cancelled.
            return Task.Run(() => manufacturer != null && manufacturer.Id.HasValue && !string.IsNullOrWhiteSpace(articleNumber)
                                  && _composedDeviceService.CheckIfManufacturerAndArticleNumberCompositionAlreadyExists(deviceId, manufacturer.Id.Value, articleNumber), cancellationToken);
        }

        public Task<List<CatalogArticle>> CheckForExistingCatalogArticlesAsync(Manufacturer manufacturer, string articleNumber, string articleType, CancellationToken cancellationToken)
        {
            // A null or unsaved manufacturer gives an empty list without a service call.
            return Task.Run(() => manufacturer == null || !manufacturer.Id.HasValue
                ? new List<CatalogArticle>()
                : _manufacturerCatalogService.FindSimilarCatalogArticlesBy(manufacturer.Id.Value, articleNumber, articleType).ToList(), cancellationToken);
        }

        public void EditDeviceDescription()
        {
            // Read-only outside edit mode; the lambda writes the edited text back into the device.
            EditMultilanguageString(ComposedDevice.Description, StringResources.LID_DeviceDescription, !EditModeIsEnabled, mls => ComposedDevice.Description = mls);
        }

        public void EditDeviceRemark()
        {
            EditMultilanguageString(ComposedDevice.Remark, StringResources.LID_DeviceRemark, !EditModeIsEnabled, mls => ComposedDevice.Remark = mls);
        }

        public void EditDeviceTypeName(MultilanguageString deviceTypeName)
        {
            // Always read-only with no callback, so the type name can be viewed but any change is
            // ignored.
            EditMultilanguageString(deviceTypeName, StringResources.LID_DeviceType, true, null);
        }

        public void EditDenomination()
        {
            EditMultilanguageString(ComposedDevice.Denomination, StringResources.LID_Notation, !EditModeIsEnabled, mls => ComposedDevice.Denomination = mls);
        }

        public bool EnterLockReason()
        {
            return EnterReason(StringResources.LID_LockCurrentDevice);
        }

        public bool EnterErroneousReason()
        {
            return EnterReason(StringResources.LID_Reason);
        }

        public void SetManufacturers(List<Manufacturer> manufacturers)
        {
            View.SetCurrentlyShownManufacturers(manufacturers);
        }

        public void ShowDeviceClassesForCurrentManufacturer()
        {
            // The selected manufacturer wins if it has an id; otherwise the device's
            // ManufacturerId is used, or 0 when there is no device.
            var manufacturerId = View.SelectedManufacturer != null && View.SelectedManufacturer.Id.HasValue
                ? View.SelectedManufacturer.Id.Value
                : ComposedDevice == null ? 0 : ComposedDevice.ManufacturerId;
            var shown = (DeviceClasses ?? new List<DeviceClass>()).Where(c => c.ManufacturerId == manufacturerId).ToList();
            // An "Undefined" class with id 0 is added unless one with id 0 is already there.
            // Example: classes 5 and 7 become 5, 7 and 0; no classes become just 0.
            if (shown.All(c => c.Id != 0))
            {
                shown.Add(new DeviceClass { Id = 0, DeviceClassName = "Undefined" });
            }

            View.SetCurrentlyShownDeviceClasses(shown);
        }

        public void ShowDocument(DeviceDocument document)
        {
            if (document == null)
            {
                return;
            }

            _downloadDocument.GetDataAndShowDocument(document, () => ShowMessageShell(View.ParentFormOrSelf, View.GetDownloadErrorMessage()));
        }

        public void SaveDocumentAs()
        {
            var document = View.SelectedDocument;
            // URL documents have no file to save.
            if (document == null || document.IsUrl)
            {
                return;
            }

            var fileName = View.SelectDestinationForDocument(document.DocumentName);
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            _downloadDocument.DownloadFile(document, () => ShowMessageShell(View.ParentFormOrSelf, View.GetDownloadErrorMessage()), fileName);
        }

        public void ShowManufacturerDetails()
        {
            var manufacturer = View.SelectedManufacturer;
            if (manufacturer == null || !manufacturer.Id.HasValue)
            {
                return;
            }

            // Opens the manufacturer read-only with switching disabled; the Result is not read
            // afterwards.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.ManufacturerDetail,
                Parameter = new ManufacturerDetailParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Manufacturer = manufacturer,
                    ManufacturerId = manufacturer.Id,
                    EditMode = false,
                    AllowSwitchEditMode = false,
                    Result = new ResultParameter()
                }
            });
        }

        public void DownloadEdp()
        {
            if (ComposedDevice == null || !ComposedDevice.Id.HasValue)
            {
                return;
            }

            var fileName = View.AskWhereToSaveEdpFile();
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            var document = _eplanDataPortalDocumentService.GetEplanDataPortalDocumentOfDevice(ComposedDevice.Id.Value);
            // When the device has no such document nothing is downloaded and no message appears.
            if (document != null)
            {
                _downloadDocument.DownloadFile(document, () => ShowMessageShell(View.ParentFormOrSelf, View.GetDownloadErrorMessage()), fileName);
            }
        }

        public void UploadEdpDocument()
        {
            if (ComposedDevice == null || !ComposedDevice.Id.HasValue)
            {
                return;
            }

            var fileName = View.AskWhichEdpFileToUpdload(_userSettings.LastFileDialogPath);
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            var fileInfo = new FileInfo(fileName);
            // The chosen folder is remembered and saved before the size check, so even a rejected
            // file updates the last path.
            _userSettings.LastFileDialogPath = fileInfo.DirectoryName;
            _userSettings.Save();
            if (fileInfo.Length > DeviceDocumentActions.MaxDocumentSize)
            {
                // 5242880 / 1024 / 1024 = 5, so the message shows 5.
                View.ShowFileTooLargeErrorMessage(DeviceDocumentActions.MaxDocumentSize / 1024 / 1024);
                return;
            }

            // The id is copied before the upload so the callback uses the device id from the start
            // of the upload.
            var deviceId = ComposedDevice.Id.Value;
            // The callback gets the upload id, registers the file as the device's document and
            // sets the flag; the Progress instance has no handler.
            _uploadChunkedDocument.Upload(fileInfo.FullName, new Progress<double>(), uploadId =>
            {
                _eplanDataPortalDocumentService.AddEplanDataPortalDocumentToDevice(deviceId, new EplanDataPortalDocument
                {
                    DocumentName = fileInfo.Name,
                    DocumentType = fileInfo.Extension.TrimStart('.'),
                    UploadIdentifier = uploadId,
                    ManufacturerId = ComposedDevice.ManufacturerId,
                    Description = string.Empty
                });
                ComposedDevice.HasEplanDataPortalDocument = true;
            });

            // The buttons follow whatever HasEplanDataPortalDocument holds when Upload returns.
            UpdateEplanDataPortalDocumentsButtons();
        }

        public void DeleteEdpDocument()
        {
            // Confirmation is asked only for a saved device; declining leaves the server and the
            // flag unchanged.
            if (ComposedDevice == null || !ComposedDevice.Id.HasValue || !ShowConfirmDeletion(View.ParentFormOrSelf, ComposedDevice.LanvoliaId))
            {
                return;
            }

            _eplanDataPortalDocumentService.DeleteEplanDataPortalDocumentOfDevice(ComposedDevice.Id.Value);
            // The flag is cleared locally so the buttons update without reloading the device.
            ComposedDevice.HasEplanDataPortalDocument = false;
            UpdateEplanDataPortalDocumentsButtons();
        }

        public void UpdateEplanDataPortalDocumentsButtons()
        {
            // Download needs a saved device with a file; upload also needs AllowEnableEdpButtons
            // and edit mode; delete needs all of these. Example: a saved device without a file in
            // edit mode gets only upload enabled.
            var isSaved = ComposedDevice != null && ComposedDevice.Id.HasValue;
            var hasDocument = isSaved && ComposedDevice.HasEplanDataPortalDocument;
            View.SetHasEdpDocument(hasDocument);
            View.EnableDownloadEdpFileButton(hasDocument);
            View.EnableUploadEdpFileButton(View.AllowEnableEdpButtons && isSaved && EditModeIsEnabled);
            View.EnableDeleteEdpFileButton(View.AllowEnableEdpButtons && hasDocument && EditModeIsEnabled);
        }

        public bool IsAllowedToReadContactPersons()
        {
            return _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ReadContactPersons);
        }

        public bool IsOemSelected()
        {
            var manufacturer = View.SelectedManufacturer;
            // Null manufacturer gives false; otherwise the name is compared without regard to
            // case.
            return manufacturer != null && string.Equals(manufacturer.ManufacturerName, "EPLAN", StringComparison.OrdinalIgnoreCase);
        }

        public void StartDragDropAction()
        {
            var items = View.SelectedDeviceGroupItems;
            if (items == null || items.Count == 0)
            {
                return;
            }

            // Items dragged from here are always marked copy-only and not from the cart; items
            // without a Device are left off the clipboard.
            _dragDrop.IsAllowedToMove = false;
            _dragDrop.DevicesAreFromDevicesCart = false;
            _dragDrop.Drag(new DevicesClipboard { ComposedDevices = items.Where(i => i.Device != null).Select(i => i.Device).ToList(), DragSource = View }, null);
        }

        public bool DevicesCanBePasted(DevicesClipboard clipboardContent)
        {
            // A paste needs edit mode and a device group as target. The clipboard must hold
            // devices from another view, and every one must be a plain Device other than the group
            // itself.
            return EditModeIsEnabled && ComposedDevice != null && ComposedDevice.KindOfDevice == KindOfDevice.DeviceGroup
                   && clipboardContent != null && clipboardContent.ComposedDevices != null && clipboardContent.ComposedDevices.Any()
                   && clipboardContent.DragSource != View
                   && clipboardContent.ComposedDevices.All(d => d.KindOfDevice == KindOfDevice.Device && d.Id != ComposedDevice.Id);
        }

        public void DoDragDrop(bool isMoveAction)
        {
            // The drop action is set before the check, so it stays set even when the paste is
            // refused.
            _dragDrop.DropAction = isMoveAction ? DropAction.Move : DropAction.Copy;
            var content = DragDropContent;
            if (!DevicesCanBePasted(content))
            {
                return;
            }

            // Devices already in the group are skipped. Example: group holds 3 and 4, dragged 4
            // and 5, only 5 is added.
            var existingIds = (ComposedDevice.DeviceGroupItems ?? new List<DeviceGroupItem>()).Where(i => i.Device != null).Select(i => i.Device.Id).ToList();
            var newItems = content.ComposedDevices.Where(d => !existingIds.Contains(d.Id)).Select(d => new DeviceGroupItem(d)).ToList();
            View.AddDeviceGroupItems(newItems);
            _dragDrop.Drop();
            View.MarkDeviceAsChanged();
        }

        public string GetLastOpenFileDialogPath()
        {
            return _userSettings.LastFileDialogPath;
        }

        public void ReRegisterTypeDescriptionProvider()
        {
            TypeDescriptionProviderRegistration.Register(_applicationContextProvider.Languages);
        }

        public bool IsUserRecipientForQSTasks()
        {
            return _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.RecipientForQsTask);
        }

        private bool IsAllowedToReadOemSpecificProperties()
        {
            var oem = _applicationContextProvider.User.ConfigData == null ? null : _applicationContextProvider.User.ConfigData.Oem;
            return oem != null && oem.HasPermission(NodePermissionFunction.ReadDeviceProperties);
        }

        private void EditMultilanguageString(MultilanguageString value, string title, bool readOnly, Action<MultilanguageString> modified)
        {
            _languageStringModified = modified;
            // The handler is attached only while Publish runs, so only a change sent while the
            // shell is open reaches the callback, and no handler is left behind.
            SessionEventAggregator.GetEvent<LanguageStringModifiedEvent>().Subscribe(LanguageStringModified);
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.LocalizeShell,
                Parameter = new LocalizeParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    MultiLanguageString = value,
                    ReadOnly = readOnly,
                    EditMode = !readOnly,
                    Title = title
                }
            });
            SessionEventAggregator.GetEvent<LanguageStringModifiedEvent>().Unsubscribe(LanguageStringModified);
        }

        private void LanguageStringModified(MultilanguageString value)
        {
            // With no callback (read-only type name) the change is dropped and the device is not
            // marked as changed.
            if (_languageStringModified == null)
            {
                return;
            }

            _languageStringModified(value);
            View.RefreshDevice();
            View.MarkDeviceAsChanged();
        }

        /// <summary>Asks for a reason; it is kept in the device's remark (in the data language), where the change is documented.</summary>
        private bool EnterReason(string title)
        {
            var parameter = new InputShellParameter
            {
                CallingForm = View.ParentFormOrSelf,
                InputShellLabel = StringResources.LID_Reason + ":",
                InputShellTextboxValue = string.Empty,
                InputShellTitle = title
            };
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = View.CurrentSessionId, ShellName = ShellCreatorNames.InputShell, Parameter = parameter });

            // Blank or whitespace input returns false and leaves the remark untouched.
            if (string.IsNullOrWhiteSpace(parameter.InputShellTextboxValue))
            {
                return false;
            }

            var language = GetCurrentDataLanguage();
            // A device without a remark gets a new one, which is assigned back below.
            var remark = ComposedDevice.Remark ?? new MultilanguageString();
            var previous = remark.GetString(language);
            // A new reason goes on its own line. Example: "old" plus "broken" becomes "old", a
            // line break, then "broken". An empty text becomes just "broken".
            remark.SetString(language, string.IsNullOrEmpty(previous) ? parameter.InputShellTextboxValue : previous + Environment.NewLine + parameter.InputShellTextboxValue);
            ComposedDevice.Remark = remark;
            View.RefreshDevice();
            View.MarkDeviceAsChanged();
            return true;
        }

        #endregion
    }
}
