/*
 * Backs a device detail view that either edits an existing device or prepares a new one. On load
 * it reads the shell parameter, fetches value lists and the device through one of two query
 * services, and fills the view under a cancellation token that CancelPendingRequests can replace.
 * User actions change the ComposedDevice held by the view, call MarkDeviceAsChanged, and then
 * recompute button states through UpdateButtons and its helpers. Related dialogs are opened by
 * publishing CreateShellEvent requests. Some of them temporarily subscribe a handler on the
 * session event aggregator to receive their result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lanvolia.Common;
using Lanvolia.WcfClient.Business.Documents;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interaction;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Lanvolia.WcfClient.Presenter.Properties;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Devices
{
    /// <summary>
    /// The device detail shell: loads a device (or prepares a new one), browses through the devices it was opened with,
    /// saves it with its documents and device group items, duplicates it and opens its tasks, history and relations.
    /// </summary>
    public class DeviceDetailPresenter : AsyncSessionPresenter<IDeviceDetailView>, IDeviceDetailPresenter
    {
        /// <summary>
        /// Exposes User, whose Id, permissions and ConfigData drive CurrentUserId and the enabling
        /// of buttons.
        /// </summary>
        private readonly IApplicationContextProvider _applicationContextProvider;
        /// <summary>
        /// Application-wide aggregator, used only to publish shell creation requests; device change
        /// notifications go through the session aggregator instead.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        private readonly IComposedDeviceService _composedDeviceService;
        private readonly IComposedDeviceInformationService _composedDeviceInformationService;
        private readonly IQueryDevicesService _queryDevicesService;
        private readonly IManufacturerService _manufacturerService;
        private readonly IManufacturerCatalogService _manufacturerCatalogService;
        private readonly IClipboard _clipboard;
        private readonly DeviceDocumentActions _documentActions;
        /// <summary>
        /// Source of the token for the load currently running; CancelPendingRequests cancels it and
        /// puts a fresh one in its place.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Devices the user can step through with back and forward; with one entry or none,
        /// navigation is switched off.
        /// </summary>
        private List<DeviceIdWithKindOfDeviceToBrowse> _devicesToBrowse = new List<DeviceIdWithKindOfDeviceToBrowse>();
        /// <summary>
        /// Zero-based index into _devicesToBrowse; it is shown one-based in the position label.
        /// </summary>
        private int _currentBrowsePosition;
        /// <summary>
        /// Id that the next load fetches; null, or a view marked as new, makes the load take the
        /// add path instead.
        /// </summary>
        private int? _deviceIdToLoad;
        /// <summary>
        /// Set from the parameter once on load; while true, IsEditing stays false even if the edit
        /// button is checked.
        /// </summary>
        private bool _readOnly;

        /// <summary>
        /// Each dependency is stored as is, except the document services, which are bundled into
        /// one DeviceDocumentActions helper.
        /// </summary>
        public DeviceDetailPresenter(
            IApplicationContextProvider applicationContextProvider,
            IShowMessage showMessage,
            IEventAggregator eventAggregator,
            IComposedDeviceService composedDeviceService,
            IComposedDeviceInformationService composedDeviceInformationService,
            IQueryDevicesService queryDevicesService,
            IManufacturerService manufacturerService,
            IManufacturerCatalogService manufacturerCatalogService,
            IClipboard clipboard,
            IDocumentUploader documentUploader,
            IDeviceDocumentService deviceDocumentService,
            IDownloadDocument downloadDocument)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
            _composedDeviceService = composedDeviceService;
            _composedDeviceInformationService = composedDeviceInformationService;
            _queryDevicesService = queryDevicesService;
            _manufacturerService = manufacturerService;
            _manufacturerCatalogService = manufacturerCatalogService;
            _clipboard = clipboard;
            // The document helper gets the application-wide aggregator, not the session one.
            _documentActions = new DeviceDocumentActions(documentUploader, deviceDocumentService, downloadDocument, eventAggregator);
        }

        public int CurrentUserId
        {
            get { return _applicationContextProvider.User.Id; }
        }

        /// <summary>
        /// The device is always read from the view, so any edit the view makes to its
        /// ComposedDevice is what saving and the button logic see.
        /// </summary>
        private ComposedDevice Device
        {
            get { return View.ComposedDevice; }
        }

        /// <summary>
        /// Every edit-only button depends on this value, so a read-only parameter turns them all
        /// off regardless of the toggle.
        /// </summary>
        private bool IsEditing
        {
            get { return !_readOnly && View.IsEditButtonChecked; }
        }

        #region Loading

        /// <summary>
        /// Without a DeviceDetailParameter the fields keep their defaults: nothing to browse, no
        /// id, so the add path runs.
        /// </summary>
        public override async Task OnViewLoaded()
        {
            await base.OnViewLoaded();

            var parameter = Parameter as DeviceDetailParameter;
            if (parameter != null)
            {
                _readOnly = parameter.ReadOnly;
                // An explicit DeviceIdToLoad wins; otherwise the id of a passed-in ComposedDevice
                // is used, and null stays null.
                _deviceIdToLoad = parameter.DeviceIdToLoad ?? (parameter.ComposedDevice == null ? null : parameter.ComposedDevice.Id);
                _devicesToBrowse = parameter.DeviceIdsToBrowse ?? new List<DeviceIdWithKindOfDeviceToBrowse>();
                _currentBrowsePosition = parameter.CurrentBrowsePosition;
                View.IsNewDevice = parameter.IsNewDevice;
                View.IsReadOnly = parameter.ReadOnly;
                View.IsEditButtonEnabled = !parameter.ReadOnly;
                // Edit mode starts switched on only when asked for and the view is not read-only.
                View.IsEditButtonChecked = parameter.EnableEditMode && !parameter.ReadOnly;
                // A passed-in device is put into the view only for new devices; existing devices
                // are fetched fresh by id during the load.
                if (parameter.IsNewDevice && parameter.ComposedDevice != null)
                {
                    View.ComposedDevice = parameter.ComposedDevice;
                }
            }

            if (_devicesToBrowse.Count <= 1)
            {
                View.DisableNavigation();
            }

            // A load cancelled through CancelPendingRequests ends here quietly; any other
            // exception still propagates.
            try
            {
                await LoadComposedDeviceEditInformationForCurrentComposedDevice();
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Fills the value lists and the device, then refreshes the position label and all buttons;
        /// also called by Browse after it changes _deviceIdToLoad.
        /// </summary>
        public async Task LoadComposedDeviceEditInformationForCurrentComposedDevice()
        {
            View.StartLoading();
            try
            {
                // The token is captured once, so a cancel issued while an await is pending is
                // caught by the checks after that await, even though the source has been replaced
                // by then.
                var token = _cancellationTokenSource.Token;
                // Edit path: needs an id and a view not marked as new; the device comes from the
                // server along with the lists.
                if (_deviceIdToLoad.HasValue && !View.IsNewDevice)
                {
                    var information = await _queryDevicesService.GetInformationToEditComposedDeviceAsync(_deviceIdToLoad.Value, token);
                    token.ThrowIfCancellationRequested();
                    View.SetDeviceClasses(information.DeviceClasses.ToList());
                    View.SetDeviceTypes(information.DeviceTypes.ToList());
                    View.SetManufacturers(information.Manufacturers.ToList());
                    // Documents are added to the view right after the device, from the same server
                    // response.
                    View.SetComposedDeviceWithoutCheckingForDuplicateDeviceIdentity(information.ComposedDevice);
                    ShowDocumentsOfDevice(information.ComposedDevice);
                }
                else
                {
                    // Add path: only the value lists are fetched, and a device already in the view
                    // (for example one passed in the parameter) is kept.
                    var information = await _composedDeviceInformationService.GetInformationToAddComposedDeviceAsync(token);
                    token.ThrowIfCancellationRequested();
                    View.SetDeviceClasses(information.DeviceClasses.ToList());
                    View.SetDeviceTypes(information.DeviceTypes.ToList());
                    View.SetManufacturers(information.Manufacturers.ToList());
                    if (View.ComposedDevice == null)
                    {
                        View.ComposedDevice = new ComposedDevice();
                    }
                }

                // Set only after the lists are in place; not reached when the load is cancelled.
                View.AllValueListsInitialized = true;
                View.SetViewCaption(Device != null && Device.KindOfDevice != KindOfDevice.DeviceGroup);
                View.UpdateDeviceGroupPositionsVisibility(Device != null && Device.KindOfDevice == KindOfDevice.DeviceGroup);
                // Group items are pushed to the view separately from the device itself.
                if (Device != null && Device.DeviceGroupItems != null)
                {
                    View.AddDeviceGroupItems(Device.DeviceGroupItems.ToList());
                }

                UpdateBrowsePositionLabel();
                UpdateButtons();
                SetContextualElement(Device);
            }
            finally
            {
                View.LoadingFinished();
            }
        }

        /// <summary>
        /// Cancelling alone would leave a dead source behind; replacing it lets the next load run
        /// with a live token.
        /// </summary>
        public void CancelPendingRequests()
        {
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Both directions wrap around the ends of the list; see Browse.
        /// </summary>
        public void NavigateBack()
        {
            Browse(-1);
        }

        public void NavigateForward()
        {
            Browse(1);
        }

        #endregion

        #region Saving

        /// <summary>
        /// Returns true when saved, false when validation fails or saving is refused, and null when
        /// the duplicate prompt is dismissed without an answer.
        /// </summary>
        public bool? SaveComposedDevice()
        {
            var device = View.ComposedDevice;
            if (device == null)
            {
                return false;
            }

            // A device group needs at least two items, and each item must have a DeviceCount above
            // zero; one item, or a count of 0, blocks the save with a message.
            if (device.KindOfDevice == KindOfDevice.DeviceGroup)
            {
                if (device.DeviceGroupItems == null || device.DeviceGroupItems.Count < 2)
                {
                    View.ShowDeviceGroupHasNotEnoughItemsErrorMessage();
                    return false;
                }

                if (device.DeviceGroupItems.Any(i => i.DeviceCount <= 0))
                {
                    View.ShowDeviceGroupItemsCountFieldIsErroneousErrorMessage();
                    return false;
                }
            }

            // Links are taken from the view just before saving, so links added or removed in the
            // grid are part of what is saved.
            device.DocumentLinks = View.DocumentLinks.ToList();

            ComposedDevice saved;
            try
            {
                saved = _composedDeviceService.SaveComposedDevice(device, false, false);
            }
            catch (DeviceHasNoUniqueManufacturerAndArticleNumberException)
            {
                var answer = View.ConfirmSaveDeviceHasNoUniqueManufacturerAndArticleNumberException();
                if (answer == null)
                {
                    return null;
                }

                if (answer.Value)
                {
                    return false;
                }

                saved = _composedDeviceService.SaveComposedDevice(device, false, true);
            }
            catch (DeviceIsAlreadyUsedInADeviceGroupException)
            {
                View.DeviceIsAlreadyUsedInADeviceGroupErrorMessage();
                return false;
            }

            // Once saved, the device has an id, so later reloads take the edit path and the
            // id-dependent buttons become available.
            _deviceIdToLoad = saved.Id;
            View.IsNewDevice = false;
            View.SetComposedDeviceWithoutCheckingForDuplicateDeviceIdentity(saved);
            View.ResetSaveButtons();
            View.SetCaptionToHistoryItem();
            // The saved instance returned by the service is published, not the edited one, so
            // subscribers get server-assigned ids.
            SessionEventAggregator.GetEvent<DeviceChangedEvent>().Publish(saved);
            UpdateButtons();
            return true;
        }

        public void ResetSaveButtons()
        {
            View.ResetSaveButtons();
        }

        public void CheckDuplicateButton()
        {
            // Requires edit mode, a saved device and the view's manufacturer permission check; the
            // view is only asked when the earlier conditions hold.
            View.EnableDuplicateButton(IsEditing && Device != null && Device.Id.HasValue && View.CurrentUserHasAddDevicePermissionOnCurrentManufacturer());
        }

        /// <summary>
        /// Loads a fresh copy from the service and clears the ids that tie it to the stored device,
        /// so saving it stores a new device.
        /// </summary>
        public void DuplicateDevice()
        {
            if (Device == null || !Device.Id.HasValue)
            {
                return;
            }

            var copy = _composedDeviceService.GetComposedDeviceForDetailControl(Device.Id.Value);
            copy.Id = null;
            if (copy.DocumentLinks != null)
            {
                // Document links lose their own id, and their DeviceId becomes 0 because the copy
                // has no id yet.
                copy.DocumentLinks.ForEach(l => { l.Id = null; l.DeviceId = 0; });
            }

            if (copy.DeviceGroupItems != null)
            {
                foreach (var item in copy.DeviceGroupItems)
                {
                    item.Id = null;
                }
            }

            // Clearing the id and marking the view as new sends any later reload down the add
            // path, which keeps the copy already in the view.
            _deviceIdToLoad = null;
            View.IsNewDevice = true;
            View.SetComposedDeviceWithoutCheckingForDuplicateDeviceIdentity(copy);
            // The copy is marked as changed so it counts as unsaved even though the user has not
            // edited it yet.
            View.MarkDeviceAsChanged();
            UpdateButtons();
        }

        public void TransferDataFromCatalogArticle(int catalogArticleId)
        {
            // The service gets the current device and returns the one the view then shows; unsaved
            // edits survive only as far as that returned object carries them.
            View.ComposedDevice = _manufacturerCatalogService.GetUpdatedComposedDeviceByCatalogArticle(View.ComposedDevice, catalogArticleId);
            View.MarkDeviceAsChanged();
        }

        #endregion

        #region Documents

        public void AddExistingDocument()
        {
            // The ids of documents already linked are passed to the selection dialog; AddDocuments
            // still filters out any that are already linked.
            AddDocuments(_documentActions.SelectExistingDocuments(View.ParentFormOrSelf, View.CurrentSessionId, SessionEventAggregator,
                Device.ManufacturerId, View.DocumentLinks.Select(l => l.DeviceDocumentId)));
        }

        public void AddNewDocumentFile()
        {
            var document = _documentActions.UploadNewDocument(View.SelectDocumentFile, View.ShowFileToBigErrorMessage, Device.ManufacturerId);
            // A cancelled upload yields null, which becomes an empty list, and AddDocuments then
            // leaves the device untouched.
            AddDocuments(document == null ? new List<DeviceDocument>() : new List<DeviceDocument> { document });
        }

        public void AddNewDocumentUrl()
        {
            var document = _documentActions.AddDocumentUrl(View.ParentFormOrSelf, View.CurrentSessionId, Device.ManufacturerId);
            AddDocuments(document == null ? new List<DeviceDocument>() : new List<DeviceDocument> { document });
        }

        /// <summary>
        /// Does nothing when no link is selected or the user declines the confirmation.
        /// </summary>
        public void RemoveSelectedDocument()
        {
            var link = View.SelectedDocumentDocumentLink;
            if (link == null || !View.AskIfDocumentShouldReallyBeDeleted())
            {
                return;
            }

            View.RemoveDocumentAndLink(link);
            View.MarkDeviceAsChanged();
            UpdateDocumentButtons();
        }

        public void UpdateDocumentButtons()
        {
            // Document buttons follow edit mode only; whether the device has been saved does not
            // matter here.
            View.EnableDocumentButtons(IsEditing);
        }

        public void ShowDocument(DeviceDocument document)
        {
            // A failed download is reported through a message shell with the view's error text.
            _documentActions.ShowDocument(document, () => ShowMessageShell(View.ParentFormOrSelf, View.GetDownloadErrorMessage()));
        }

        public void ShowDetailViewForDocument(DeviceDocument document)
        {
            // The detail dialog is editable only while this view is in edit mode.
            _documentActions.ShowDetails(document, View.ParentFormOrSelf, View.CurrentSessionId, IsEditing);
        }

        #endregion

        #region Related shells

        public void ShowNavigationShell()
        {
            // Each related shell is opened through CreateShell with the current form as its
            // caller.
            CreateShell(ShellCreatorNames.DeviceNavigationShell, new DeviceNavigationParameter { CallingForm = View.ParentFormOrSelf, Device = Device });
        }

        /// <summary>
        /// History needs a stored id, so an unsaved device opens nothing.
        /// </summary>
        public void ShowDeviceHistoryShell()
        {
            if (Device == null || !Device.Id.HasValue)
            {
                return;
            }

            CreateShell(ShellCreatorNames.DeviceOrUniversalApprovalHistoryShell, new DeviceOrUniversalApprovalHistoryParameter { CallingForm = View.ParentFormOrSelf, DeviceId = Device.Id, IsUniversalApproval = false });
        }

        public void ShowComparables()
        {
            CreateShell(ShellCreatorNames.DeviceComparablesShell, new DeviceComparablesParameter { CallingForm = View.ParentFormOrSelf, Device = Device });
        }

        public void ShowPredecessorOrSuccessorDeviceShell()
        {
            CreateShell(ShellCreatorNames.PredecessorOrSuccessorDeviceShell, new DeviceSuccessorsParameter { CallingForm = View.ParentFormOrSelf, Device = Device, EditMode = IsEditing });
        }

        /// <summary>
        /// Keeps only the managers whose manufacturer matches the device's manufacturer; with no
        /// match, no shell is opened.
        /// </summary>
        public void ShowManufacturerResponsiblePersons()
        {
            if (Device == null)
            {
                return;
            }

            var managers = _manufacturerService.GetAllManufacturerManager()
                .Where(m => m.Manufacturer != null && m.Manufacturer.Id == Device.ManufacturerId)
                .Cast<Lanvolia.WcfClient.Common.Entities.Users.User>()
                .ToList();
            if (!managers.Any())
            {
                return;
            }

            CreateShell(ShellCreatorNames.UserDetail, new PersonWithContactDataParameter
            {
                CallingForm = View.ParentFormOrSelf,
                ListOfUser = managers,
                Caption = StringResources.LID_ManufacturerContactPersons,
                ItemForStatusBar = Device,
                EditMode = false,
                AllowSwitchEditMode = false
            });
        }

        /// <summary>
        /// False whenever the user has no ConfigData or no Oem entry; otherwise the Oem's
        /// permission decides.
        /// </summary>
        public bool UserHasReadDevicePropertiesPermission()
        {
            var oem = _applicationContextProvider.User.ConfigData == null ? null : _applicationContextProvider.User.ConfigData.Oem;
            return oem != null && oem.HasPermission(NodePermissionFunction.ReadDeviceProperties);
        }

        /// <summary>
        /// The task shells take a list, so the current device is wrapped in a one-element list.
        /// </summary>
        public void ShowDeviceTaskShell()
        {
            CreateShell(ShellCreatorNames.TaskDeviceTask, new TaskDeviceTaskParameter { CallingForm = View.ParentFormOrSelf, Devices = new List<Device> { Device } });
        }

        public void ShowRequestMflApprovalShell()
        {
            // An empty node list is passed along with the device.
            CreateShell(ShellCreatorNames.TaskRequestDeviceAprovalForMfl, new TaskRequestDeviceApprovalParameter { CallingForm = View.ParentFormOrSelf, Devices = new List<Device> { Device }, Nodes = new List<Node>() });
        }

        public void ShowRequestProjectApprovalShell()
        {
            CreateShell(ShellCreatorNames.TaskRequestDeviceAprovalForProject, new TaskRequestDeviceApprovalParameter { CallingForm = View.ParentFormOrSelf, Devices = new List<Device> { Device }, Nodes = new List<Node>() });
        }

        public void ShowExcelExport(object grid)
        {
            CreateShell(ShellCreatorNames.GridExcelExport, new ExcelGridExportParameter { CallingForm = View.ParentFormOrSelf, GridEx = grid, Caption = View.ExcelExportCaption, DefaultFileName = View.ExcelExportCaption });
        }

        #endregion

        #region Device group

        /// <summary>
        /// Excludes devices already in the group and the group itself from selection, and allows
        /// only plain devices, so a group cannot be picked as a member here.
        /// </summary>
        public void AddDevicesToDeviceGroup()
        {
            var parameter = new SelectDeviceParameter
            {
                CallingForm = View.ParentFormOrSelf,
                GridSelectionMode = GridSelectionMode.MultiSelectionMode,
                NotSelectableDevices = DeviceGroupItemDevices().Cast<Device>().Concat(new[] { (Device)Device }).ToList(),
                AllowedKindsOfDevice = new List<KindOfDevice> { KindOfDevice.Device }
            };
            CreateShell(ShellCreatorNames.SelectDevice, parameter);

            // SelectedDevices is read right after the request is published, and items are added
            // only if the selection shell has filled it by then.
            if (parameter.SelectedDevices != null && parameter.SelectedDevices.Any())
            {
                AddDeviceGroupItems(parameter.SelectedDevices);
            }
        }

        /// <summary>
        /// A missing selection counts as empty, so every selection-based button is switched off.
        /// </summary>
        public void UpdateDeviceGroupButtons()
        {
            var isGroup = Device != null && Device.KindOfDevice == KindOfDevice.DeviceGroup;
            var selected = View.SelectedDeviceGroupItems ?? new List<DeviceGroupItem>();
            View.EnableDeviceGroupControls(isGroup);
            View.EnableAddDevicesToDeviceGroup(IsEditing && isGroup);
            View.EnableAddDetachedDeviceToDeviceGroup(IsEditing && isGroup);
            View.EnableDeleteDeviceGroupItemsButton(IsEditing && isGroup && selected.Any());
            // Showing details needs exactly one selected item but does not need edit mode.
            View.EnablehowDeviceGroupItemDetailsButton(selected.Count == 1);
            // Copy is allowed outside edit mode, but only when at least one selected item refers
            // to a stored device.
            View.EnableCopyButton(selected.Any(i => i.Device != null && i.Device.Id.HasValue));
            View.EnableCutButton(IsEditing && selected.Any());
            // Paste also requires the clipboard to hold a DevicesClipboard.
            View.EnablePasteButton(IsEditing && isGroup && _clipboard.Has<DevicesClipboard>());
        }

        /// <summary>
        /// Removes the selection from the device's item list and from the grid, after confirmation;
        /// an empty selection does nothing.
        /// </summary>
        public void DeleteSelectedDevicesFromDeviceGroup()
        {
            var selected = View.SelectedDeviceGroupItems;
            if (selected == null || !selected.Any() || !View.AskIfDeviceGroupItemsShouldReallyBeDeleted())
            {
                return;
            }

            foreach (var item in selected)
            {
                Device.DeviceGroupItems.Remove(item);
            }

            View.RemoveDeviceGroupItems(selected);
            View.MarkDeviceAsChanged();
            UpdateDeviceGroupButtons();
        }

        /// <summary>
        /// The handler is subscribed only while the detail shell request is handled, so
        /// DeviceGroupItemSaved only sees saves from this dialog.
        /// </summary>
        public void AddNewDetachedDeviceToDeviceGroup()
        {
            var item = new DeviceGroupItem();
            var parameter = new DeviceGroupItemDetailParameter { CallingForm = View.ParentFormOrSelf, DeviceGroupItem = item, IsNewDeviceGroupItem = true, EditMode = true, AllowSwitchEditMode = false };
            SessionEventAggregator.GetEvent<DeviceGroupItemSavedEvent>().Subscribe(DeviceGroupItemSaved);
            CreateShell(ShellCreatorNames.DeviceGroupItemDetailView, parameter);
            SessionEventAggregator.GetEvent<DeviceGroupItemSavedEvent>().Unsubscribe(DeviceGroupItemSaved);
        }

        /// <summary>
        /// Detached items have no linked device and are skipped; a linked device opens in a new
        /// detail shell in read-only mode.
        /// </summary>
        public void ShowDeviceGroupItemDeviceDetails()
        {
            var item = (View.SelectedDeviceGroupItems ?? new List<DeviceGroupItem>()).FirstOrDefault();
            if (item == null || item.Device == null || !item.Device.Id.HasValue)
            {
                return;
            }

            CreateShell(ShellCreatorNames.DeviceDetailShell, new DeviceDetailParameter { CallingForm = View.ParentFormOrSelf, DeviceIdToLoad = item.Device.Id, ReadOnly = true });
        }

        public void ShowDeviceGroupItemDetachedDeviceDetails()
        {
            var item = (View.SelectedDeviceGroupItems ?? new List<DeviceGroupItem>()).FirstOrDefault();
            if (item == null)
            {
                return;
            }

            // The selected item object itself is passed to the dialog, so the grid is refreshed
            // afterwards to show any changes made to it.
            CreateShell(ShellCreatorNames.DeviceGroupItemDetailView, new DeviceGroupItemDetailParameter { CallingForm = View.ParentFormOrSelf, DeviceGroupItem = item, IsNewDeviceGroupItem = false, EditMode = IsEditing, AllowSwitchEditMode = !_readOnly });
            View.RefreshDeviceGroupItemsGrid();
        }

        /// <summary>
        /// Requires edit mode, a stored device, and the switch permission in the device's
        /// manufacturer permissions; a null permission list disables the button.
        /// </summary>
        public void UpdateSwitchKindOfDeviceButton()
        {
            var canSwitch = IsEditing && Device != null && Device.Id.HasValue
                            && Device.ManufacturerPermissionsForCurrentUser != null
                            && Device.ManufacturerPermissionsForCurrentUser.Contains(ManufacturerPermissionFunction.ChangeDeviceToDeviceGroupAndReverse);
            View.EnableSwitchDeviceTypeButton(canSwitch);
            if (Device != null)
            {
                View.SetSwitchDeviceTypeButtonCaption(Device.KindOfDevice);
            }
        }

        /// <summary>
        /// Each direction is confirmed first; declining leaves the kind and items unchanged.
        /// </summary>
        public void SwitchKindOfDevice()
        {
            if (Device == null)
            {
                return;
            }

            if (Device.KindOfDevice == KindOfDevice.DeviceGroup)
            {
                if (!View.AskIfKindOfDeviceShouldReallyBeChangedToDevice())
                {
                    return;
                }

                Device.KindOfDevice = KindOfDevice.Device;
                // Turning a group into a plain device drops all its items from both the grid and
                // the model.
                if (Device.DeviceGroupItems != null)
                {
                    View.RemoveDeviceGroupItems(Device.DeviceGroupItems.ToList());
                    Device.DeviceGroupItems.Clear();
                }
            }
            else
            {
                if (!View.AskIfKindOfDeviceShouldReallyBeChangedToDeviceGroup())
                {
                    return;
                }

                Device.KindOfDevice = KindOfDevice.DeviceGroup;
                // Makes sure a new group has an empty item list for later additions.
                Device.DeviceGroupItems = Device.DeviceGroupItems ?? new List<DeviceGroupItem>();
                View.SelectGeneralTab();
            }

            // The caption, the group item area and the buttons are updated to match the new kind.
            View.SetViewCaption(Device.KindOfDevice != KindOfDevice.DeviceGroup);
            View.UpdateDeviceGroupPositionsVisibility(Device.KindOfDevice == KindOfDevice.DeviceGroup);
            View.MarkDeviceAsChanged();
            UpdateSwitchKindOfDeviceButton();
            UpdateDeviceGroupButtons();
        }

        /// <summary>
        /// Works on the first selected item only; nothing happens without a selection.
        /// </summary>
        public void EditTechnicalDescriptionOfDeviceGroupItem()
        {
            var item = (View.SelectedDeviceGroupItems ?? new List<DeviceGroupItem>()).FirstOrDefault();
            if (item == null)
            {
                return;
            }

            // The handler captures the item, so a modified text is written back into that item and
            // the device is marked as changed.
            Action<MultilanguageString> modified = mls =>
            {
                item.DetachedDescription = mls;
                View.RefreshDeviceGroupItemsGrid();
                View.MarkDeviceAsChanged();
            };
            // Subscribed only for the duration of the localize shell request, then removed so
            // later edits elsewhere do not reach this item.
            SessionEventAggregator.GetEvent<LanguageStringModifiedEvent>().Subscribe(modified);
            CreateShell(ShellCreatorNames.LocalizeShell, new LocalizeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                MultiLanguageString = item.DetachedDescription ?? new MultilanguageString(),
                ReadOnly = !IsEditing,
                EditMode = IsEditing,
                Title = StringResources.LID_DeviceDescription
            });
            SessionEventAggregator.GetEvent<LanguageStringModifiedEvent>().Unsubscribe(modified);
        }

        public void CopySelectedDevices()
        {
            // Only items that refer to a stored device are copied; detached items are left out.
            var devices = (View.SelectedDeviceGroupItems ?? new List<DeviceGroupItem>()).Where(i => i.Device != null && i.Device.Id.HasValue).Select(i => i.Device).ToList();
            if (devices.Any())
            {
                _clipboard.Copy(new DevicesClipboard { ComposedDevices = devices, DragSource = View });
            }
        }

        /// <summary>
        /// Pasted devices go through AddDeviceGroupItems, so duplicates, unsaved devices and the
        /// group itself are skipped.
        /// </summary>
        public void PasteSelectedDevices()
        {
            if (!_clipboard.Has<DevicesClipboard>())
            {
                return;
            }

            AddDeviceGroupItems(((DevicesClipboard)_clipboard.ClipboardContent).ComposedDevices);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Navigation stops when there is nothing to browse or when CheckAndSaveDevice returns
        /// false.
        /// </summary>
        private void Browse(int step)
        {
            if (_devicesToBrowse.Count <= 1 || !View.CheckAndSaveDevice())
            {
                return;
            }

            // Adding Count before taking the remainder keeps the index non-negative: with 5
            // devices at position 0, step -1 gives (0 - 1 + 5) % 5 = 4, and at position 4, step 1
            // gives (4 + 1 + 5) % 5 = 0.
            _currentBrowsePosition = (_currentBrowsePosition + step + _devicesToBrowse.Count) % _devicesToBrowse.Count;
            _deviceIdToLoad = _devicesToBrowse[_currentBrowsePosition].Id;
            View.IsNewDevice = false;
            // The load is not awaited, so Browse returns before the next device is shown.
            LoadComposedDeviceEditInformationForCurrentComposedDevice().FireAndForget();
        }

        private void UpdateBrowsePositionLabel()
        {
            View.EnableNavigationButton(_devicesToBrowse.Count > 1);
            // One-based: position 0 of 5 reads "1 / 5"; with one device or none, the label is
            // empty.
            View.SetBrowsePositionLabel(_devicesToBrowse.Count > 1 ? string.Format("{0} / {1}", _currentBrowsePosition + 1, _devicesToBrowse.Count) : string.Empty);
        }

        private void UpdateButtons()
        {
            // "Saved" here means the device has an id, and the id-dependent buttons below depend
            // on it.
            var saved = Device != null && Device.Id.HasValue;
            View.EnableHistoryButton(saved);
            View.EnableDeviceComparablesButton(saved);
            View.EnablePredecessorsAndSuccessorsButton(saved);
            View.EnableManufacturerPersonsResponsibleButton(saved);
            View.EnableShowManufacturerResponsiblePersonsButton(Device != null && _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ReadContactPersons));
            // TaskButtonsAllowed reads Device without a null check; it is only reached when saved
            // is true, which already implies a device.
            if (saved && !TaskButtonsAllowed())
            {
                // A stored device that is deleted or fake-deleted gets every task button disabled;
                // otherwise each one is enabled by saved state and its own global permission.
                View.DisableTaskButtons();
            }
            else
            {
                View.EnableDeviceTaskButton(saved && _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.DeviceTask));
                View.EnableRequestMflApprovalButton(saved && _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.AddDeviceToMflTask));
                View.EnableRequestProjectApprovalButton(saved && _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.AddDeviceToProjectTask));
            }

            if (!saved)
            {
                View.DisableDeviceInfoButtons();
            }

            // The document, duplicate, kind switch and group buttons are recomputed at the end of
            // every refresh.
            CheckDuplicateButton();
            UpdateDocumentButtons();
            UpdateSwitchKindOfDeviceButton();
            UpdateDeviceGroupButtons();
        }

        private bool TaskButtonsAllowed()
        {
            return Device.DeviceStatus != DeviceStatus.Deleted && Device.DeviceStatus != DeviceStatus.FakeDeleted;
        }

        /// <summary>
        /// Either collection may be null and is then skipped.
        /// </summary>
        private void ShowDocumentsOfDevice(ComposedDevice device)
        {
            if (device.Documents != null)
            {
                foreach (var document in device.Documents)
                {
                    View.AddDocument(document);
                }
            }

            if (device.DocumentLinks != null)
            {
                View.AddDocumentLinks(device.DocumentLinks);
            }
        }

        /// <summary>
        /// Keeps only documents that have an id and are not linked yet: with links to 3 and 7, an
        /// input of 7, 9 and an id-less document adds only 9.
        /// </summary>
        private void AddDocuments(IList<DeviceDocument> documents)
        {
            var newDocuments = documents.Where(d => d.Id != null && View.DocumentLinks.All(l => l.DeviceDocumentId != d.Id.Value)).ToList();
            if (!newDocuments.Any())
            {
                return;
            }

            foreach (var document in newDocuments)
            {
                View.AddDocument(document);
            }

            // New links use the device's id, or 0 while the device is unsaved.
            View.AddDocumentLinks(newDocuments.Select(d => new DeviceDocumentLink { DeviceDocumentId = d.Id.Value, DeviceId = Device.Id ?? 0 }).ToList());
            View.MarkDeviceAsChanged();
        }

        /// <summary>
        /// Returns only items that link to a stored device, so detached items are left out; the
        /// query is evaluated each time it is enumerated.
        /// </summary>
        private IEnumerable<ComposedDevice> DeviceGroupItemDevices()
        {
            return (Device.DeviceGroupItems ?? new List<DeviceGroupItem>()).Where(i => i.Device != null && i.Device.Id.HasValue).Select(i => i.Device);
        }

        /// <summary>
        /// Ignored unless the current device is a group; a group with items for devices 4 and 6,
        /// given 4, 8, the group's own id and an unsaved device, adds only 8.
        /// </summary>
        private void AddDeviceGroupItems(IEnumerable<ComposedDevice> devices)
        {
            if (Device == null || Device.KindOfDevice != KindOfDevice.DeviceGroup)
            {
                return;
            }

            var existingIds = DeviceGroupItemDevices().Select(d => d.Id).ToList();
            var items = devices.Where(d => d.Id.HasValue && d.Id != Device.Id && !existingIds.Contains(d.Id)).Select(d => new DeviceGroupItem(d)).ToList();
            if (!items.Any())
            {
                return;
            }

            // The item list is created on first use, before new items are added.
            Device.DeviceGroupItems = Device.DeviceGroupItems ?? new List<DeviceGroupItem>();
            foreach (var item in items)
            {
                Device.DeviceGroupItems.Add(item);
            }

            View.AddDeviceGroupItems(items);
            View.MarkDeviceAsChanged();
            UpdateDeviceGroupButtons();
        }

        /// <summary>
        /// Adds the item only if the list does not already contain it, then selects it in the grid
        /// and marks the device as changed.
        /// </summary>
        private void DeviceGroupItemSaved(DeviceGroupItem item)
        {
            Device.DeviceGroupItems = Device.DeviceGroupItems ?? new List<DeviceGroupItem>();
            if (!Device.DeviceGroupItems.Contains(item))
            {
                Device.DeviceGroupItems.Add(item);
                View.AddDeviceGroupItems(new List<DeviceGroupItem> { item });
            }

            View.MoveToDeviceGroupItem(item);
            View.MarkDeviceAsChanged();
        }

        private void CreateShell(ShellCreatorNames shellName, IViewParameter parameter)
        {
            // Sent on the application-wide aggregator with the view's session id, so the request
            // carries its session explicitly.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = View.CurrentSessionId, ShellName = shellName, Parameter = parameter });
        }

        #endregion
    }
}
