/*
 * Presents a cart of composed devices that receives devices through clipboard paste or
 * drag-and-drop, gives them up through cut, move or delete, and saves and loads them as a text
 * file built by _createXml, together with user-added grid columns. Every user action ends in
 * UpdateViewButtons, which recomputes the copy, cut, paste and save buttons from the selection,
 * edit mode, licence and clipboard contents. MarkDataAsChanged sets IsDataChanged, which only
 * drives the save button and is cleared after a save or load. Without the devices-cart licence,
 * saving is refused and the cart is capped by MaxAllowedDevicesWithoutLicence.
 */
namespace Lanvolia.WcfClient.Presenter.Devices
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using Business.Devices.DeviceCart;
    using Business.Interfaces;
    using Business.Extensions;
    using Lanvolia.WcfClient.Common.Entities.Clipboard;
    using Lanvolia.WcfClient.Common.Entities.Devices;
    using Lanvolia.WcfClient.Common.Entities.Extensions;
    using Lanvolia.WcfClient.Common.Enums;
    using Lanvolia.WcfClient.Common.Events;
    using Lanvolia.WcfClient.Common.Interaction;
    using Lanvolia.WcfClient.Common.Interfaces;
    using Lanvolia.WcfClient.Common.Parameters;
    using Lanvolia.WcfClient.Common.UI;
    using Microsoft.Practices.Prism.Events;
    using Properties;

    using Evlevel.Common.Extensions;

    using Interfaces.Devices;

    using Lanvolia.Common.Helper;

    using Common;


    public class DevicesCartPresenter : SessionPresenter<IDevicesCartView>, IDevicesCartPresenter
    {
        /// <summary>
        /// Without a licence, adding is allowed only while the count is below this and the cart is
        /// read-only above it. With 5 devices MoreItemsCanBeAddedToCart is false (5 &lt; 5 fails)
        /// but IsInReadOnlyMode is also false (5 &gt; 5 fails), so copy and remove still work. A
        /// loaded cart of 6 is read-only.
        /// </summary>
        private const int MaxAllowedDevicesWithoutLicence = 5;
        private readonly IApplicationContextProvider _applicationContextProvider;

        private readonly IQueryDevicesService _queryDevicesService;

        private readonly IUserSettings _userSettings;

        private readonly IEventAggregator _eventAggregator;

        private readonly IClipboard _clipboard;

        private readonly IDragDrop _dragDrop;

        private readonly ICreateXml _createXml;

        private readonly IFileReader _fileReader;

        private readonly IFileWriter _fileWriter;

        public DevicesCartPresenter(IApplicationContextProvider applicationContextProvider,
            IQueryDevicesService queryDevicesService,
            IShowMessage showMessage,
            IUserSettings userSettings,
            IEventAggregator eventAggregator,
            IClipboard clipboard,
            IDragDrop dragDrop,
            ICreateXml createXml,
            IFileReader fileReader,
            IFileWriter fileWriter)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _queryDevicesService = queryDevicesService;
            _userSettings = userSettings;
            _eventAggregator = eventAggregator;
            _clipboard = clipboard;
            _dragDrop = dragDrop;
            _createXml = createXml;
            _fileReader = fileReader;
            _fileWriter = fileWriter;
        }

        /// <summary>
        /// Set by MarkDataAsChanged and reset to false only after a file name was chosen in
        /// SaveCart or LoadCart; a cancelled dialog leaves it unchanged.
        /// </summary>
        public bool IsDataChanged { get; private set; }

        /// <summary>
        /// Buttons are refreshed afterwards because cut and paste both depend on
        /// View.IsEditModeEnabled.
        /// </summary>
        public void ChangeEditMode(bool enable)
        {
            SetEditModeAndSendEditModeChangedEvent(enable);
            UpdateViewButtons();
        }

        public void CopySelectedDevices()
        {
            var dc = GetDevicesForClipboard();
            if (dc != null)
            {
                _clipboard.Copy(dc);
            }
        }

        /// <summary>
        /// The flags are set before Drag so a drop target can read them. The move callback removes
        /// the dragged devices from this view.
        /// </summary>
        public void StartDragDropAction(object sender)
        {
            _dragDrop.IsAllowedToMove = true;
            _dragDrop.DevicesAreFromDevicesCart = true;
            var dc = GetDevicesForClipboard();
            _dragDrop.Drag(dc, GetCutOrMoveAction(dc));
        }

        public void SelectedDeviceRowChanged()
        {
            UpdateViewButtons();
            View.InvokeSelectedContextualItemChangedEvent();
        }

        /// <summary>
        /// The licence check comes before the file dialog, so an unlicensed user never picks a
        /// target.
        /// </summary>
        public void SaveCart()
        {
            if (!UserHasDevicesCartLicence())
            {
                View.ShowLicenceIsRequiredToSaveDevicesCartMessage();
                return;
            }

            var filename = View.SelectCsvTargetFileToSave();

            if (!string.IsNullOrEmpty(filename))
            {
                // Only the directory is kept; LoadCart passes it to its dialog as the starting
                // folder.
                _userSettings.LastFileDialogPath = new FileInfo(filename).Directory.FullName;
                _userSettings.Save();
                SaveCartFile(filename);
                IsDataChanged = false;
                View.SetCartViewFileName(filename);
            }

            UpdateViewButtons();
        }

        /// <summary>
        /// Unlike SaveCart there is no licence check, so an unlicensed user can load more than five
        /// devices, which puts the view into read-only mode.
        /// </summary>
        public void LoadCart()
        {
            var filename = View.SelectFileToLoad(_userSettings.LastFileDialogPath);

            if (!string.IsNullOrEmpty(filename))
            {
                _userSettings.LastFileDialogPath = new FileInfo(filename).Directory.FullName;
                _userSettings.Save();

                LoadCartFile(filename);

                IsDataChanged = false;
                View.SetCartViewFileName(filename);
            }

            UpdateViewButtons();
        }

        public void DoDragDrop(bool isMoveAction)
        {
            // The drop action is recorded on the drag-drop service before the content check and
            // before Drop() is called, so Drop sees whether this was a move or a copy.
            _dragDrop.DropAction = isMoveAction ? DropAction.Move : DropAction.Copy;
            if (!_dragDrop.Has<DevicesClipboard>())
            {
                return;
            }

            // The devices are cloned before being added, so cart rows do not share instances with
            // the drag source.
            AddDevicesToCartFromClipboardOrDragAndDrop(((DevicesClipboard)_dragDrop.Peek()).ComposedDevices);

            _dragDrop.Drop();
            MarkDataAsChanged();
        }

        public void MarkDataAsChanged()
        {
            IsDataChanged = true;
            UpdateViewButtons();
        }

        public void RemoveSelectedDevices()
        {
            // Removal is refused only above the cap. An unlicensed user can therefore remove from
            // a cart of exactly five but not from an oversized loaded cart.
            if (!UserHasDevicesCartLicence() && View.ComposedDevices.Count > MaxAllowedDevicesWithoutLicence)
            {
                View.ShowDeletingNotAllowedMessage();
                return;
            }

            View.RemoveDevices(View.SelectedDevices);

            MarkDataAsChanged();
        }

        public void CutSelectedDevices()
        {
            var dc = GetDevicesForClipboard();
            if (dc != null)
            {
                // The callback removes the cut devices from this view and marks the data as
                // changed, whichever target later pastes them.
                _clipboard.Cut(dc, GetCutOrMoveAction(dc), null);
            }
        }

        public void PasteDevices()
        {
            if (!_clipboard.Has<DevicesClipboard>())
            {
                return;
            }

            // Devices are added to the view and the data marked changed before _clipboard.Paste()
            // is called.
            AddDevicesToCartFromClipboardOrDragAndDrop(
                ((DevicesClipboard)_clipboard.ClipboardContent).ComposedDevices);

            MarkDataAsChanged();
            _clipboard.Paste();
        }

        public void AddColumnToGrid()
        {
            var addColumnToDevicesCartParameters = new InputShellParameter
            {
                CallingForm = View.ParentFormOrSelf,
                InputShellLabel = StringResources.LID_ColumnName,
                InputShellTextboxValue = string.Empty,
                InputShellTitle = StringResources.LID_ColumnName
            };

            // The entered name is read back from the same parameter object after Publish returns;
            // an empty value means nothing was entered and no column is added.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.InputShell,
                Parameter = addColumnToDevicesCartParameters
            });

            if (string.IsNullOrEmpty(addColumnToDevicesCartParameters.InputShellTextboxValue))
            {
                return;
            }

            // Column keys must be unique in the grid, so a duplicate name is reported instead of
            // added.
            if (View.CheckIfColumnWithGivenKeyAlreadyExists(addColumnToDevicesCartParameters.InputShellTextboxValue))
            {
                View.ShowColumnAlreadyExistsMessage(addColumnToDevicesCartParameters.InputShellTextboxValue);
                return;
            }

            View.AddColumnToGrid(addColumnToDevicesCartParameters.InputShellTextboxValue);

            MarkDataAsChanged();
        }

        public void DeleteSelectedColumn()
        {
            if (!View.AskIfSelectedColumnShouldReallyBeDeleted())
            {
                return;
            }

            View.DeleteSelectedColumn();
            // After deletion no column is selected, so the delete button is disabled at once.
            SetDeleteColumnButton(false);

            MarkDataAsChanged();
        }

        public void SetDeleteColumnButton(bool enable)
        {
            View.SetDeleteColumnButton(enable);
        }

        public bool DevicesAreFromDevicesCart => _dragDrop.DevicesAreFromDevicesCart;

        public bool MoreItemsCanBeAddedToCart()
        {
            // EmptyListIfNull makes a null device list count as zero. Edit mode is required even
            // for licensed users.
            return View.IsEditModeEnabled && (UserHasDevicesCartLicence() ||
                                              View.ComposedDevices.EmptyListIfNull().Count <
                                              MaxAllowedDevicesWithoutLicence);
        }

        public override void OnViewLoaded()
        {
            // This subscription keeps the paste button in step with clipboard changes made by
            // other views.
            _clipboard.ClipboardContentChanged += ClipboardOnClipboardContentChanged;

            View.CheckRibbonButtonEditMode(EditMode);
            UpdateViewButtons();

            base.OnViewLoaded();
        }

        public bool IsInReadOnlyMode()
        {
            return !UserHasDevicesCartLicence() && View.ComposedDevices != null &&
                   View.ComposedDevices.Count > MaxAllowedDevicesWithoutLicence;
        }

        public bool UserHasDevicesCartLicence()
        {
            return _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ModuleDevicesCart);
        }

        public bool DragSourceEqualsDropTarget()
        {
            // DragSource is set to this view in GetDevicesForClipboard, so this is true only while
            // dragging devices that started in this same cart.
            return _dragDrop.Peek<DevicesClipboard>() != null &&
                   _dragDrop.Peek<DevicesClipboard>().DragSource != null &&
                   _dragDrop.Peek<DevicesClipboard>().DragSource.Equals(View);
        }

        public string GetLastOpenFileDialogPath()
        {
            return _userSettings.LastFileDialogPath;
        }

        public bool IsDraggingAnyDevices()
        {
            // Either clipboard type counts; a null peek result yields false through the "== true"
            // comparison.
            return _dragDrop.Peek<DevicesClipboard>()?.ComposedDevices.Any() == true
                   || ((DevicesClipboard)_dragDrop.Peek<DevicesAndUniversalApprovalsClipboard>())?.ComposedDevices.Any() == true;
        }

        private bool CopySourceEqualsPasteTarget()
        {
            // Prevents pasting back into the cart the devices were copied from.
            return (_clipboard.ClipboardContent as DevicesClipboard)?.DragSource != null
                   && _clipboard.ClipboardContent.As<DevicesClipboard>().DragSource.Equals(View);
        }

        private void ClipboardOnClipboardContentChanged(object sender, EventArgs eventArgs)
        {
            UpdateViewButtons();
        }

        private Action<object> GetCutOrMoveAction(DevicesClipboard dc)
        {
            return o =>
            {
                // The callback may run after this view is gone, in which case nothing is removed.
                if (View == null)
                {
                    return;
                }

                View.RemoveDevices(dc.ComposedDevices);

                MarkDataAsChanged();
            };
        }

        private void AddDevicesToCartFromClipboardOrDragAndDrop(IEnumerable<ComposedDevice> composedDevices)
        {
            View.AddDevices(composedDevices.ToList().GetClonedComposedDevices());
        }

        private void SaveCartFile(string fileName)
        {
            var customColumnNames = View.GetCustomColumnNames().ToList();

            var content = _createXml.ForSavingDeviceCart(
                customColumnNames,
                composedDevices: View.ComposedDevices,
                func: (device, columnName) =>
                    View.GetCustomFieldsValuesForColumnByDevice(device, columnName));

            _fileWriter.SaveTextFile(fileName, content);
        }

        private void LoadCartFile(string fileName)
        {
            // Columns and devices are cleared before reading, so the grid holds only the loaded
            // cart afterwards.
            var cartFileDocument = _createXml.FromLoadedDeviceCart(_fileReader.Load(fileName));

            View.RemoveAllUserDefinedColumnsFromGrid();
            View.ComposedDevices.Clear();

            var devices = LoadDevices(cartFileDocument);
            // ToList forces the lazy iterator, so the columns are added to the grid now, before
            // any device row uses them.
            var loadedColumns = LoadUserDefinedFields(cartFileDocument).ToList();

            // Devices are placed in file order. Each fetched device is removed from the list once
            // used, so a repeated Id is added only as often as the service returned it. Ids the
            // service does not return are skipped.
            foreach (XElement loadedDevice in ((IEnumerable)cartFileDocument.XPathEvaluate("/Root/Devices/Device")).Cast<XElement>())
            {
                if (
                    devices.Any(
                        d => d.Id.Value == int.Parse(loadedDevice.Element("Id").Value)))
                {
                    var device = devices.First(
                        d => d.Id == int.Parse(loadedDevice.Element("Id").Value));

                    devices.Remove(device);

                    var customValues = new Dictionary<string, string>();
                    foreach (string columnName in loadedColumns)
                    {
                        // Column names map to element names with spaces turned into underscores;
                        // for example, column "Serial No" is read from element Serial_No.
                        customValues.Add(columnName, loadedDevice.Element(columnName.Replace(' ', '_')).Value);
                    }

                    View.ComposedDevices.Add(device);
                    View.AddDeviceToGrid(device, customValues);
                }
            }
        }

        private IEnumerable<string> LoadUserDefinedFields(XDocument cartFileDocument)
        {
            var userDefinedFields = (IEnumerable)cartFileDocument.XPathEvaluate("/Root/DeviceFields/DeviceField");

            foreach (var userDefinedField in userDefinedFields.Cast<XElement>())
            {
                // Entries equal to the literal "_-_-_" are not added as grid columns but are still
                // yielded, so LoadCartFile still reads an element of that name for every device.
                if (userDefinedField.Value != "_-_-_")
                {
                    View.AddColumnToGrid(userDefinedField.Value);
                }

                yield return userDefinedField.Value;
            }
        }

        private List<ComposedDevice> LoadDevices(XDocument cartFileDocument)
        {
            // int.Parse throws on an Id that is not an integer, which aborts the load after the
            // grid was already cleared.
            var deviceIds =
                ((IEnumerable)cartFileDocument.XPathEvaluate("/Root/Devices/Device/Id"))
                    .Cast<XElement>()
                    .Select(x => int.Parse(x.Value))
                    .ToList();

            return _queryDevicesService.GetComposedDevicesByDeviceIds(deviceIds);
        }

        private DevicesClipboard GetDevicesForClipboard()
        {
            // Null means nothing is selected; CopySelectedDevices and CutSelectedDevices then do
            // nothing.
            if (View.SelectedDevices == null || View.SelectedDevices.Count <= 0)
            {
                return null;
            }

            // DragSource records this view so CopySourceEqualsPasteTarget and
            // DragSourceEqualsDropTarget can recognise the origin.
            return new DevicesClipboard
            {
                ComposedDevices = View.SelectedDevices,
                DragSource = View
            };
        }

        private bool IsAllowedToPasteItemsFromClipboard()
        {
            // Paste is blocked when the clipboard is empty, the cart is read-only, or the content
            // came from this view.
            if (!_clipboard.HasAnything || IsInReadOnlyMode() || CopySourceEqualsPasteTarget())
            {
                return false;
            }

            var itemsAreInClipboard = false;

            if (_clipboard.Has<DevicesClipboard>())
            {
                itemsAreInClipboard = ((DevicesClipboard)_clipboard.ClipboardContent).ComposedDevices.Any();
            }
            else if (_clipboard.Has<DevicesAndUniversalApprovalsClipboard>())
            {
                itemsAreInClipboard = ((DevicesAndUniversalApprovalsClipboard)_clipboard.ClipboardContent)
                    .ComposedDevices.Any();
            }

            return itemsAreInClipboard;
        }

        private void UpdateViewButtons()
        {
            // Copy needs a selection and no read-only state. Cut and paste also need edit mode,
            // and paste also needs room under the cap. For example, with 5 devices, no licence,
            // edit mode on and one row selected, copy and cut are enabled but paste is not.
            View.SetCopyButton(View.SelectedDevices.Count > 0 && !IsInReadOnlyMode());

            View.SetCutButton(View.SelectedDevices.Count > 0 && View.IsEditModeEnabled && !IsInReadOnlyMode());

            View.SetPasteButton(IsAllowedToPasteItemsFromClipboard() && View.IsEditModeEnabled && !IsInReadOnlyMode() &&
                                MoreItemsCanBeAddedToCart());

            // The save button follows IsDataChanged only; the licence check happens when SaveCart
            // runs.
            View.SetSaveCartButton(IsDataChanged);

            View.CheckRibbonButtonEditMode(EditMode);
        }
    }
}
