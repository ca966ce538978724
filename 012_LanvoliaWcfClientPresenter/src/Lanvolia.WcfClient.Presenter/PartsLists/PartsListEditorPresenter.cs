/*
 * Presents a grid of parts list items that grows through clipboard pastes and drag-and-drop drops
 * and shrinks through delete, cut and move, plus extra text columns that the user names. Incoming
 * composed devices become parts list items by copying their readable and writable properties and
 * then setting a device id and count. Saving hands the items and their column values to the xml
 * builder and writes the result to a file. Loading clears the grid, re-creates the columns and
 * fetches each referenced device again by id. Without the devices cart permission the list is
 * limited around five items, and UpdateViewButtons recomputes the copy, cut, paste and save
 * buttons after each change.
 */
namespace Lanvolia.WcfClient.Presenter.PartsLists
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
    using Lanvolia.WcfClient.Common.Entities.Clipboard;
    using Lanvolia.WcfClient.Common.Entities.Devices;
    using Lanvolia.WcfClient.Common.Entities.Extensions;
    using Lanvolia.WcfClient.Common.Entities.PartsLists;
    using Lanvolia.WcfClient.Common.Enums;
    using Lanvolia.WcfClient.Common.Events;
    using Lanvolia.WcfClient.Common.Interaction;
    using Lanvolia.WcfClient.Common.Interfaces;
    using Lanvolia.WcfClient.Common.Parameters;
    using Lanvolia.WcfClient.Common.UI;
    using Microsoft.Practices.Prism.Events;
    using Properties;

    using Evlevel.Common.Extensions;

    using Interfaces.Partslist;

    using Lanvolia.Common.Helper;

    using Common;

    /// <summary>
    /// The parts-list form of the devices cart: parts list items collected by copy, cut, paste and drag and drop,
    /// with user defined columns, saved to and loaded from an xml file.
    /// </summary>
    public class PartsListEditorPresenter : SessionPresenter<IPartsListEditorView>, IPartsListEditorPresenter
    {
        /// <summary>
        /// Item limit for users without the devices cart permission: MoreItemsCanBeAddedToCart
        /// stops adding at this count, while IsInReadOnlyMode and RemoveSelectedDevices react only
        /// above it.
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

        public PartsListEditorPresenter(IApplicationContextProvider applicationContextProvider,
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
        /// Set by MarkDataAsChanged and cleared after a successful save or load dialog. It is the
        /// only input for enabling the save button.
        /// </summary>
        public bool IsDataChanged { get; private set; }

        public override void OnViewLoaded()
        {
            // Removed again in OnViewCleanup; while subscribed, the paste button follows clipboard
            // changes made in other views.
            _clipboard.ClipboardContentChanged += ClipboardOnClipboardContentChanged;

            View.CheckRibbonButtonEditMode(EditMode);
            UpdateViewButtons();

            base.OnViewLoaded();
        }

        public override void OnViewCleanup()
        {
            _clipboard.ClipboardContentChanged -= ClipboardOnClipboardContentChanged;
            base.OnViewCleanup();
        }

        public void ChangeEditMode(bool enable)
        {
            SetEditModeAndSendEditModeChangedEvent(enable);
            UpdateViewButtons();
        }

        public void CopySelectedDevices()
        {
            var clipboardContent = GetDevicesForClipboard();
            if (clipboardContent != null)
            {
                _clipboard.Copy(clipboardContent);
            }
        }

        public void StartDragDropAction(object sender)
        {
            // The drag is marked as movable and as not coming from the devices cart. The
            // cut-or-move callback lets a move remove the items from this grid afterwards.
            _dragDrop.IsAllowedToMove = true;
            _dragDrop.DevicesAreFromDevicesCart = false;
            var clipboardContent = GetDevicesForClipboard();
            _dragDrop.Drag(clipboardContent, GetCutOrMoveAction(clipboardContent));
        }

        public void SelectedDeviceRowChanged()
        {
            UpdateViewButtons();
            View.InvokeSelectedContextualItemChangedEvent();
        }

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
                _userSettings.LastFileDialogPath = new FileInfo(filename).Directory.FullName;
                _userSettings.Save();
                SaveCartFile(filename);
                IsDataChanged = false;
                View.SetCartViewFileName(filename);
            }

            UpdateViewButtons();
        }

        public void LoadCart()
        {
            var filename = View.SelectFileToLoad();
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
            // The drop action is recorded before the content check, so it is set even when the
            // dragged content is not devices and nothing is added.
            _dragDrop.DropAction = isMoveAction ? DropAction.Move : DropAction.Copy;
            if (!_dragDrop.Has<DevicesClipboard>())
            {
                return;
            }

            AddPartsListItemsFromClipboardOrDragAndDrop(((DevicesClipboard)_dragDrop.Peek()).ComposedDevices);
            // Drop is called only after the copies were added here.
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
            // Without the permission, deleting is refused only while the list is read-only: with 6
            // items it stops here, and with 5 or fewer it proceeds.
            if (!UserHasDevicesCartLicence() && View.PartsListItems.Count > MaxAllowedDevicesWithoutLicence)
            {
                View.ShowDeletingNotAllowedMessage();
                return;
            }

            // ToList copies the selection first, so removing rows cannot alter the sequence being
            // iterated.
            foreach (var partsListItem in View.SelectedDevices.ToList())
            {
                View.RemovePartsListItem(partsListItem);
            }

            MarkDataAsChanged();
        }

        public void CutSelectedDevices()
        {
            var clipboardContent = GetDevicesForClipboard();
            if (clipboardContent != null)
            {
                // The callback removes the cut items from this grid once the cut is completed
                // elsewhere.
                _clipboard.Cut(clipboardContent, GetCutOrMoveAction(clipboardContent), null);
            }
        }

        public void PasteDevices()
        {
            if (!_clipboard.Has<DevicesClipboard>())
            {
                return;
            }

            AddPartsListItemsFromClipboardOrDragAndDrop(((DevicesClipboard)_clipboard.ClipboardContent).ComposedDevices);
            MarkDataAsChanged();
            _clipboard.Paste();
        }

        public void AddColumnToGrid()
        {
            var parameter = new InputShellParameter
            {
                CallingForm = View.ParentFormOrSelf,
                InputShellLabel = StringResources.LID_ColumnName,
                InputShellTextboxValue = string.Empty,
                InputShellTitle = StringResources.LID_ColumnName
            };

            // parameter is read right after Publish, so this code relies on the input shell
            // writing the typed name into InputShellTextboxValue before Publish returns.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.InputShell,
                Parameter = parameter
            });

            // An empty value means the dialog was cancelled or left blank, and no column is added.
            if (string.IsNullOrEmpty(parameter.InputShellTextboxValue))
            {
                return;
            }

            // Column names must be unique in the grid, because they also key the custom values per
            // item.
            if (View.CheckIfColumnWithGivenKeyAlreadyExists(parameter.InputShellTextboxValue))
            {
                View.ShowColumnAlreadyExistsMessage(parameter.InputShellTextboxValue);
                return;
            }

            View.AddColumnToGrid(parameter.InputShellTextboxValue);
            MarkDataAsChanged();
        }

        public void DeleteSelectedColumn()
        {
            if (!View.AskIfSelectedColumnShouldReallyBeDeleted())
            {
                return;
            }

            View.DeleteSelectedColumn();
            // The selected column is gone, so the delete button stays off until another column is
            // selected.
            SetDeleteColumnButton(false);
            MarkDataAsChanged();
        }

        public void SetDeleteColumnButton(bool enable)
        {
            View.SetDeleteColumnButton(enable);
        }

        public bool MoreItemsCanBeAddedToCart()
        {
            // Edit mode is always required. Without the permission, 4 items give true and 5 give
            // false. A null item list counts as 0.
            return View.IsEditModeEnabled && (UserHasDevicesCartLicence() || View.PartsListItems.EmptyIfNull().Count() < MaxAllowedDevicesWithoutLicence);
        }

        public bool IsInReadOnlyMode()
        {
            // A null item list is never read-only. Without the permission, 6 items make the list
            // read-only and 5 do not.
            return !UserHasDevicesCartLicence() && View.PartsListItems != null && View.PartsListItems.Count > MaxAllowedDevicesWithoutLicence;
        }

        public bool UserHasDevicesCartLicence()
        {
            return _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ModuleDevicesCart);
        }

        public bool DragSourceEqualsDropTarget()
        {
            var content = _dragDrop.Peek<DevicesClipboard>();
            // This is true only when the dragged devices carry this view as DragSource, which
            // GetDevicesForClipboard sets, compared with Equals.
            return content != null && content.DragSource != null && content.DragSource.Equals(View);
        }

        public string GetLastOpenFileDialogPath()
        {
            return _userSettings.LastFileDialogPath;
        }

        private void ClipboardOnClipboardContentChanged(object sender, EventArgs eventArgs)
        {
            UpdateViewButtons();
        }

        private Action<object> GetCutOrMoveAction(DevicesClipboard clipboardContent)
        {
            // The returned callback runs later, after a cut or move completes. It removes only
            // those moved entries that are parts list items, and it does nothing once the view or
            // the content is gone.
            return o =>
            {
                if (View == null || clipboardContent == null)
                {
                    return;
                }

                foreach (var partsListItem in clipboardContent.ComposedDevices.OfType<PartsListItem>().ToList())
                {
                    View.RemovePartsListItem(partsListItem);
                }

                MarkDataAsChanged();
            };
        }

        private void AddPartsListItemsFromClipboardOrDragAndDrop(IEnumerable<ComposedDevice> composedDevices)
        {
            View.AddPartsListItems(composedDevices.Select(ToPartsListItem).ToList());
        }

        /// <summary>A parts list item of the device (a parts list item itself is copied).</summary>
        private static PartsListItem ToPartsListItem(ComposedDevice composedDevice)
        {
            var partsListItem = new PartsListItem();
            // Every public non-indexer property declared on ComposedDevice or its bases that can
            // be read and written is copied from the source. Reference-typed values end up shared
            // by both objects.
            foreach (var property in typeof(ComposedDevice).GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
            {
                property.SetValue(partsListItem, property.GetValue(composedDevice));
            }

            // A source that is already a parts list item keeps its device id and count. A plain
            // device gets its Id as DeviceId and a count of 1.
            var source = composedDevice as PartsListItem;
            if (source != null)
            {
                partsListItem.DeviceCount = source.DeviceCount;
                partsListItem.DeviceId = source.DeviceId;
            }
            else
            {
                partsListItem.DeviceId = composedDevice.Id;
                partsListItem.DeviceCount = 1;
            }

            return partsListItem;
        }

        private void SaveCartFile(string fileName)
        {
            var customColumnNames = View.GetCustomColumnNames().ToList();

            // The callback lets the xml builder ask the view for each item's value in each custom
            // column while it writes.
            var content = _createXml.ForSavingPartsListCart(
                customColumnNames,
                View.PartsListItems,
                (partsListItem, columnName) => View.GetCustomFieldsValuesForColumnByDevice(partsListItem, columnName));

            _fileWriter.SaveTextFile(fileName, content);
        }

        private void LoadCartFile(string fileName)
        {
            // The file is read and parsed before anything is cleared, so an exception here leaves
            // the grid unchanged.
            var cartFileDocument = _createXml.FromLoadedDeviceCart(_fileReader.Load(fileName));

            View.RemoveAllUserDefinedColumnsFromGrid();
            foreach (var partsListItem in View.PartsListItems.ToList())
            {
                View.RemovePartsListItem(partsListItem);
            }

            // ToList runs the iterator now, which adds the columns to the grid once. The list is
            // then reused for every item.
            var loadedColumns = LoadUserDefinedFields(cartFileDocument).ToList();
            var loadedItems = ((IEnumerable)cartFileDocument.XPathEvaluate("/Root/PartsListItem/PartsListItem")).Cast<XElement>().ToList();
            // Ids are made distinct so one service call fetches each device once. An Id element
            // that is missing or not an integer makes this throw.
            var devices = _queryDevicesService.GetComposedDevicesByDeviceIds(loadedItems.Select(x => int.Parse(x.Element("Id").Value)).Distinct().ToList());

            foreach (var loadedItem in loadedItems)
            {
                var id = int.Parse(loadedItem.Element("Id").Value);
                var device = devices.FirstOrDefault(d => d.Id == id);
                // Items whose device the service did not return are skipped.
                if (device == null)
                {
                    continue;
                }

                var customValues = new Dictionary<string, string>();
                foreach (var columnName in loadedColumns)
                {
                    // A column name with spaces is read from an element with underscores, so
                    // "Order No" comes from <Order_No>. A missing element yields an empty value.
                    var element = loadedItem.Element(columnName.Replace(' ', '_'));
                    customValues.Add(columnName, element == null ? string.Empty : element.Value);
                }

                View.AddPartsListItemToGrid(ToPartsListItem(device), customValues);
            }
        }

        /// <summary>
        /// This is an iterator, so the grid columns are added only while the caller enumerates, and
        /// again on every new enumeration.
        /// </summary>
        private IEnumerable<string> LoadUserDefinedFields(XDocument cartFileDocument)
        {
            var userDefinedFields = (IEnumerable)cartFileDocument.XPathEvaluate("/Root/PartsListItemFields/PartsListItemField");

            foreach (var userDefinedField in userDefinedFields.Cast<XElement>())
            {
                View.AddColumnToGrid(userDefinedField.Value);
                yield return userDefinedField.Value;
            }
        }

        private DevicesClipboard GetDevicesForClipboard()
        {
            // A missing or empty selection yields null, which Copy and Cut check for.
            // StartDragDropAction passes it on as is.
            if (View.SelectedDevices == null || View.SelectedDevices.Count <= 0)
            {
                return null;
            }

            return new DevicesClipboard
            {
                ComposedDevices = View.SelectedDevices.Cast<ComposedDevice>().ToList(),
                DragSource = View
            };
        }

        private bool IsAllowedToPasteItemsFromClipboard()
        {
            if (!_clipboard.HasAnything || IsInReadOnlyMode())
            {
                return false;
            }

            var content = _clipboard.ClipboardContent as DevicesClipboard;
            // Content from this same view, or with no devices, cannot be pasted.
            return content != null && content.DragSource != View && content.ComposedDevices.Any();
        }

        private void UpdateViewButtons()
        {
            var hasSelection = View.SelectedDevices != null && View.SelectedDevices.Count > 0;
            // Copying needs a selection outside read-only mode. Cutting also needs edit mode.
            // Pasting needs foreign device content, edit mode and room below the limit.
            View.SetCopyButton(hasSelection && !IsInReadOnlyMode());
            View.SetCutButton(hasSelection && View.IsEditModeEnabled && !IsInReadOnlyMode());
            View.SetPasteButton(IsAllowedToPasteItemsFromClipboard() && View.IsEditModeEnabled && MoreItemsCanBeAddedToCart());
            View.SetSaveCartButton(IsDataChanged);
            View.CheckRibbonButtonEditMode(EditMode);
        }
    }
}
