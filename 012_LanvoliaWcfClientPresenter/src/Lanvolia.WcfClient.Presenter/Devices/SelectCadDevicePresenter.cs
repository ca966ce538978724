/*
 * Drives a dialog for composing a CAD device from a list of target devices and saving or loading
 * such combinations as XML files in a folder the user browses. Devices arrive from a separate
 * device-selection shell through session events, from the clipboard, or by drag and drop. Each
 * path reloads or clones the devices before handing them to the view. Exactly one selected target
 * device switches both the selection shell and incoming results from appending to replacing that
 * device. Two flags track whether the selection shell is open and whether its events are
 * subscribed; they are cleared together when that shell reports it has closed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

using AutoMapper;

using Microsoft.Practices.Prism.Events;
using Microsoft.Win32;

using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.FileInformations;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.CadDevices;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interaction;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Lanvolia.WcfClient.Presenter.Properties;

namespace Lanvolia.WcfClient.Presenter.Devices
{
    public class SelectCadDevicePresenter : SessionPresenter<ISelectCadDeviceView>, ISelectCadDevicePresenter
    {
        #region fields

        #region services

        private readonly IApplicationContextProvider _applicationContextProvider;

        private readonly IQueryDevicesService _queryDevicesService;

        private readonly IEventAggregator _eventAggregator;

        private readonly INodeService _nodeService;

        private readonly IDragDrop _dragDrop;

        private readonly IClipboard _clipboard;

        #endregion services

        /// <summary>
        /// The device being edited, taken from the opening parameter; a null device there is
        /// replaced by a new one first.
        /// </summary>
        private CadDevice _cadDevice;

        /// <summary>
        /// Node the device belongs to, if any; passed on to the selection shell and used to load
        /// the original node.
        /// </summary>
        private int? _nodeId;

        /// <summary>
        /// Folder chosen as the top of the combinations browser; browsing into it again drops the
        /// "[..]" entry.
        /// </summary>
        private string _rootDirectory = string.Empty;

        /// <summary>
        /// Folder currently listed; new directories are created inside it and GetCurrentPath
        /// returns it.
        /// </summary>
        private string _currentDirectory = string.Empty;

        /// <summary>
        /// Node loaded for _nodeId; its default property definition takes precedence over the
        /// parameter's Plant value when choosing the ident column.
        /// </summary>
        private Node _originalNode;

        /// <summary>
        /// True while a selection shell is known to be open, whether opened here or reported by a
        /// ping; cleared when that shell closes.
        /// </summary>
        private bool _selectCadDevicesShellIsAlreadyOpened;

        /// <summary>
        /// Stops ResubscribeToCadDevicesShell from adding the same handlers twice.
        /// </summary>
        private bool _isAlreadySubscribedToCadDeviceSelection;

        #endregion fields

        #region constructors

        public SelectCadDevicePresenter(IApplicationContextProvider applicationContextProvider, IClipboard clipboard, IDragDrop dragDrop, IEventAggregator eventAggregator, INodeService nodeService, IQueryDevicesService queryDevicesService, IShowMessage showMessage) : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _queryDevicesService = queryDevicesService;
            _eventAggregator = eventAggregator;
            _nodeService = nodeService;
            _dragDrop = dragDrop;
            _clipboard = clipboard;
        }

        #endregion constructors

        #region methods

        public void OkButtonClicked()
        {
            // Publishes the view's current device before closing, so subscribers receive the final
            // state.
            SessionEventAggregator.GetEvent<CadDeviceSelectedEvent>().Publish(View.CadDevice);
            View.CloseShell();
        }

        public void CancelButtonClicked()
        {
            View.CloseShell();
        }

        public void SelectDevices()
        {
            // A second request does not open another selection shell; it only asks the open one to
            // come to the front.
            if (_selectCadDevicesShellIsAlreadyOpened)
            {
                _eventAggregator.GetEvent<BringSelectCadDevicesShellToFrontEvent>().Publish(true);
            }
            else
            {
                // Exactly one selected target device means replace mode. Zero or two or more
                // selected devices mean add mode with multi-selection. In add mode an empty list
                // is passed.
                var replaceDeviceMode = View.GetNumberOfSelectedTargetDevices() == 1;
                var selectedDevices = new List<ComposedDevice>();
                if (replaceDeviceMode)
                {
                    selectedDevices = View.GetSelectedDevice();
                }

                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.SelectCadDevices,
                    Parameter = new SelectCadDevicesParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        GridSelectionMode = replaceDeviceMode ? GridSelectionMode.SingleSelectionMode : GridSelectionMode.MultiSelectionMode,
                        NodeId = _nodeId,
                        Mode = replaceDeviceMode ? SelectCadDevicesShellMode.ReplaceDevices : SelectCadDevicesShellMode.AddDevices,
                        SelectedDevices = selectedDevices
                    }
                });
                _selectCadDevicesShellIsAlreadyOpened = true;
            }
            // Runs on both branches, so a shell reported by a ping also gets its events handled;
            // the flag inside keeps this idempotent.
            ResubscribeToCadDevicesShell();
        }

        public string GetLanguageCode()
        {
            return _applicationContextProvider.User.ConfigData.Custom.DataLanguage;
        }

        public void RemoveSelectedDevices()
        {
            View.RemoveSelection();
        }

        public void SelectRootDirectoryForSavedCombinations()
        {
            var path = View.ShowSelectFolderDialog(GetDefaultPath());
            // A cancelled or empty choice leaves the stored path, the folder state and the button
            // state unchanged.
            if (string.IsNullOrEmpty(path)) return;

            // GetDefaultPath was evaluated just above as the dialog argument, so the registry key
            // already exists when it is written here.
            SetDefaultPath(path);
            _rootDirectory = path;
            _currentDirectory = path;
            GetDirectoryContent(path);
            View.SetCreateDirectoryButton(true);
        }

        public void GetDirectoryContent(string filePath)
        {
            var directoryInfo = new DirectoryInfo(filePath);
            var directoryContent = new List<FileOrDirectoryItem>();

            // A missing folder leaves _currentDirectory and the listing unchanged.
            if (!directoryInfo.Exists)
                return;

            _currentDirectory = filePath;

            // Parent-Directory
            if (!string.Equals(filePath, _rootDirectory))
            {
                var parentDirectory = new FileOrDirectoryItem(directoryInfo.Parent) { Name = "[..]" };
                directoryContent.Add(parentDirectory);
            }

            directoryContent.AddRange((from directory in directoryInfo.GetDirectories() select new FileOrDirectoryItem(directory)));
            // Only files whose extension is exactly ".xml" are listed, so "a.XML" is hidden;
            // subdirectories come first, then files.
            directoryContent.AddRange((from file in directoryInfo.GetFiles() where file.Extension == ".xml" select new FileOrDirectoryItem(file)));

            View.DirectoryContent = directoryContent;
            View.SetSaveCombinationButton(true);
        }

        public void LoadCombination(string filePath)
        {
            // ReadCombinationXml also appends the loaded devices to the view's selected devices
            // before the device is set here.
            var cadDevice = ReadCombinationXml(filePath);
            View.CadDevice = cadDevice;
        }

        public void SaveCombination()
        {
            var path = View.ShowSaveCombinationDialog();
            if (!string.IsNullOrEmpty(path))
            {
                WriteCombinationXml(path);
            }
        }

        public void RenameCombination()
        {
            View.EditCombination();
        }

        public void SetRenameButton(bool enable)
        {
            View.SetRenameButton(enable);
        }

        public bool AreMultipleItemsDragged()
        {
            // Counts only entries that pass the device-kind filter and are not erroneous; for
            // example, three dragged entries with one erroneous give 2, so the result is true.
            return _dragDrop.Has<DevicesClipboard>() && _dragDrop.Peek<DevicesClipboard>().ComposedDevices.WithKindOfDevice().WithoutDeviceStatusErroneous().Count > 1;
        }

        public void SetSelectDevicesButtonCaption()
        {
            View.SetSelectDevicesButtonCaption();
        }

        public void FinishDragDropAppendItems()
        {
            if (!_dragDrop.Has<DevicesClipboard>()) return;

            // Dragged devices are cloned so the view never shares instances with the drag source;
            // the drop is then completed as a copy.
            var devices = _dragDrop.Peek<DevicesClipboard>().ComposedDevices.WithKindOfDevice().WithoutDeviceStatusErroneous().Select(d => d.GetClone()).ToList();
            View.AddSelectedDevices(devices);
            _dragDrop.Drop(DropAction.Copy);
        }

        public void FinishDragDropReplaceSelectedItem()
        {
            if (!_dragDrop.Has<DevicesClipboard>()) return;

            var devices = _dragDrop.Peek<DevicesClipboard>().ComposedDevices.WithKindOfDevice().WithoutDeviceStatusErroneous().Select(d => d.GetClone()).ToList();
            // Same filtering and cloning as appending, but the result replaces the selected target
            // device.
            View.ReplaceSelectedDevice(devices);
            _dragDrop.Drop(DropAction.Copy);
        }

        public bool FileOrDirectoryExists(string fullPath)
        {
            return File.Exists(fullPath) || Directory.Exists(fullPath);
        }

        public bool RenameFile(string oldName, string newName)
        {
            var fileInfo = new FileInfo(oldName);
            if (!fileInfo.Exists)
            {
                View.ShowFileNoLongerExistsErrorAndRemoveItem();
                return false;
            }

            // if it has no ending, we add a '.xml'
            if (!newName.EndsWith(".xml"))
            {
                newName += ".xml";
            }

            // Any failure of the move, such as an existing target name or a bad path, shows an
            // error and reports false instead of throwing.
            try
            {
                fileInfo.MoveTo(newName);
            }
            catch (Exception)
            {
                View.ShowFileRenameError();
                return false;
            }

            return true;
        }

        public override void OnViewLoaded()
        {
            // The subscription is made before the ping request is published, so a reply from an
            // already open selection shell is not missed.
            _eventAggregator.GetEvent<PingSentFromSelectCadDevicesShellEvent>().Subscribe(ReceivedPingFromSelectCadDevicesShell);
            _eventAggregator.GetEvent<RequestPingFromSelectCadDevicesShellEvent>().Publish(true);

            // If the parameter is not a SelectCadDeviceParameter, only the clipboard handler is
            // attached and the view gets a null parameter.
            var parameter = Parameter as SelectCadDeviceParameter;
            View.Parameter = parameter;

            if (parameter != null)
            {
                if (parameter.CadDevice == null)
                    parameter.CadDevice = new CadDevice();

                View.SetReadOnly(parameter.IsReadOnly);

                _cadDevice = parameter.CadDevice;
                View.CadDevice = _cadDevice;

                _nodeId = parameter.NodeId;

                if (_nodeId.HasValue)
                {
                    // Must happen before SetVisibleDevicePropertyColumn, which reads
                    // _originalNode.
                    _originalNode = _nodeService.LoadNodeById(_nodeId.Value);
                }

                SetCadType(parameter.CadType);

                SetVisibleDevicePropertyColumn(parameter);

                View.SetCadDeviceData(parameter.CadDevice);

                if (!string.IsNullOrEmpty(parameter.Identification))
                {
                    View.SetIdentification(parameter.Identification);
                }

                if (_cadDevice != null && _cadDevice.Devices != null)
                {
                    View.SetDefaultDevices(_cadDevice.Devices);
                }

                // Only a stored path that names an existing folder opens the browser at start;
                // otherwise the folder list stays empty.
                var path = GetDefaultPath();
                if (!string.IsNullOrEmpty(path))
                {
                    SetDefaultPath(path);
                    _rootDirectory = path;
                    View.SetCreateDirectoryButton(true);
                    _currentDirectory = path;
                    GetDirectoryContent(path);
                }
            }

            // Removed again in OnViewCleanup, so the paste button tracks clipboard changes only
            // while the view lives.
            _clipboard.ClipboardContentChanged += Clipboard_ContentChanged;

            base.OnViewLoaded();
        }

        public void MoveTargetDeviceUp()
        {
            View.MoveTargetDeviceUp();
        }

        public void MoveTargetDeviceDown()
        {
            View.MoveTargetDeviceDown();
        }

        public void ShowRibbonGroupMoveDevice(bool isVisible)
        {
            View.ShowRibbonGroupMoveDevice(isVisible);
        }

        public void UpdateMoveButtons()
        {
            View.UpdateMoveButtons();
        }

        public void EnableRemoveDevicesButton(bool isEnabled)
        {
            View.EnableRemoveDevicesButton(isEnabled);
        }

        public void CreateDirectory()
        {
            var parameter = new InputShellParameter
            {
                CallingForm = View.ParentFormOrSelf,
                InputShellLabel = StringResources.LID_Name + ":",
                InputShellTitle = StringResources.LID_Directory
            };

            // The entered name is read from the same parameter object right after publishing. It
            // is only seen if the input shell writes it there before Publish returns. A null value
            // ends without creating anything.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.InputShell,
                Parameter = parameter
            });

            if (parameter.InputShellTextboxValue == null)
                return;

            // The new item is added to the list only after the folder was really created; an
            // existing folder or a failed creation shows an error instead.
            if (CreateDirectory(_currentDirectory + "\\" + parameter.InputShellTextboxValue))
            {
                var newDirectory = new FileOrDirectoryItem(new DirectoryInfo(_currentDirectory + "\\" + parameter.InputShellTextboxValue));
                View.AddDirectoryContent(newDirectory);
            }
        }

        public string GetCurrentPath()
        {
            return _currentDirectory;
        }

        public void SetDeleteButton(bool enable)
        {
            View.SetDeleteButton(enable);
        }

        public void DeleteElement(FileOrDirectoryItem fileOrDirectoryItem)
        {
            // The entry may have been removed outside the program; in that case the stale item is
            // dropped from the list with an error.
            if (!FileOrDirectoryExists(fileOrDirectoryItem.TargetPath))
            {
                View.ShowFileNoLongerExistsErrorAndRemoveItem();
                return;
            }

            // Non-empty folders are refused before asking, so Directory.Delete below is only
            // reached for empty folders.
            if (fileOrDirectoryItem.FileOrDirctory == FileOrDirectoryItem.ObjectType.Directory && !IsDirectoryEmpty(fileOrDirectoryItem.TargetPath))
            {
                View.ShowDirectoryNotEmptyError();
                return;
            }

            if (View.AskIfElementShouldReallyBeDeleted(fileOrDirectoryItem.Name) == false)
                return;

            if (fileOrDirectoryItem.FileOrDirctory == FileOrDirectoryItem.ObjectType.Directory)
            {
                Directory.Delete(fileOrDirectoryItem.TargetPath);
            }
            else
            {
                File.Delete(fileOrDirectoryItem.TargetPath);
            }

            View.RemoveSelectedCombinationFromList();
        }

        public void SetDeleteButtonCaption(FileOrDirectoryItem.ObjectType fileOrDirctory)
        {
            View.SetDeleteButtonCaption(fileOrDirctory);
        }

        public void SendSelectCadShellSwitchedToReplaceDeviceModeEvent(bool isReplaceMode)
        {
            _eventAggregator.GetEvent<SelectCadShellSwitchedToReplaceDeviceModeEvent>().Publish(isReplaceMode);
        }

        public void ShowDeviceDetails(ComposedDevice device)
        {
            // Devices without an id, for example never stored ones, cannot be loaded by the detail
            // shell, so nothing opens.
            if (device == null || !device.Id.HasValue) return;

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DeviceDetailShell,
                Parameter = new DeviceDetailParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    DeviceIdToLoad = device.Id.Value,
                    ReadOnly = false,
                    IsNewDevice = false,
                    EnableEditMode = EditMode,
                    OriginalComposedDevices = new List<ComposedDevice> { device }
                }
            });
        }

        public void EnableShowDeviceDetailsButton(bool enable)
        {
            View.EnableShowDeviceDetailsButton(enable);
        }

        public void EnableCopyButton(bool enable)
        {
            View.EnableCopyButton(enable);
        }

        public bool ClipboardHasContent()
        {
            return _clipboard.Has<DevicesClipboard>();
        }

        public void SetPasteButton()
        {
            // Enabled only for device clipboard content in which no device is erroneous; All
            // returns true on an empty list, so an empty device clipboard still enables pasting.
            View.SetPasteButton(ClipboardHasContent() && _clipboard.ClipboardContent is DevicesClipboard && ((DevicesClipboard)_clipboard.ClipboardContent).ComposedDevices.All(d => d.DeviceStatus != DeviceStatus.Erroneous));
        }

        public void PasteDevices()
        {
            // The pasted devices are not used directly; FinishSelectDevices reloads them by id, so
            // devices without an id are dropped.
            FinishSelectDevices(((DevicesClipboard)_clipboard.Paste()).ComposedDevices);
        }

        public override void OnViewCleanup()
        {
            // Mirrors every subscription made in OnViewLoaded and ResubscribeToCadDevicesShell.
            _eventAggregator.GetEvent<PingSentFromSelectCadDevicesShellEvent>().Unsubscribe(ReceivedPingFromSelectCadDevicesShell);
            SessionEventAggregator.GetEvent<DevicesSelectedEvent>().Unsubscribe(FinishSelectDevices);
            SessionEventAggregator.GetEvent<SelectCadDevicesShellClosedEvent>().Unsubscribe(UnsubscribeDeviceSelectedEvents);
            _clipboard.ClipboardContentChanged -= Clipboard_ContentChanged;

            var parameter = Parameter as SelectCadDeviceParameter;
            // Marks the opening parameter as finished for whoever holds the same parameter object.
            parameter.SelectionFinished = true;
        }

        public bool DevicesCanBeDropped()
        {
            // Checks every dragged entry, unlike the drop methods, which filter erroneous ones
            // out.
            return _dragDrop.Peek<DevicesClipboard>().ComposedDevices.All(d => d.DeviceStatus != DeviceStatus.Erroneous);
        }

        #region helper functions

        private static void SetDefaultPath(string defaultPath)
        {
            var regkey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\EVLEVEL\LANVOLIA", RegistryKeyPermissionCheck.ReadWriteSubTree);
            regkey.SetValue("CadDeviceDefaultPath", defaultPath);
            regkey.Close();
        }

        private string GetDefaultPath()
        {
            // Opens the per-user key with write access because missing keys and values are created
            // here.
            var regkey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\EVLEVEL\LANVOLIA", RegistryKeyPermissionCheck.ReadWriteSubTree);

            if (regkey == null)
            {
                regkey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\EVLEVEL\LANVOLIA");
                regkey.SetValue("CadDeviceDefaultPath", string.Empty);
            }

            // A missing value is initialised to an empty string, so the ToString call below always
            // has a value.
            if (regkey.GetValue("CadDeviceDefaultPath") == null)
            {
                regkey.SetValue("CadDeviceDefaultPath", string.Empty);
            }

            var value = regkey.GetValue("CadDeviceDefaultPath").ToString();
            regkey.Close();

            DirectoryInfo directoryInfo;
            // An empty or malformed stored value makes the DirectoryInfo constructor throw; both
            // cases end as an empty result.
            try
            {
                directoryInfo = new DirectoryInfo(value);
            }
            catch
            {
                return string.Empty;
            }

            // A stored folder that was deleted meanwhile also yields an empty string, so callers
            // only get existing folders.
            if (!directoryInfo.Exists)
                return string.Empty;

            return value;
        }

        private void Clipboard_ContentChanged(object sender, EventArgs eventArgs)
        {
            SetPasteButton();
        }

        /// <summary>
        /// The parameter only exists because the event type needs a payload; any ping means a
        /// selection shell is open.
        /// </summary>
        private void ReceivedPingFromSelectCadDevicesShell(bool idoNothingButPrismRequiresMe)
        {
            _selectCadDevicesShellIsAlreadyOpened = true;

            if (Parameter is SelectCadDeviceParameter)
            {
                // Sends this dialog's node id to the open selection shell.
                _eventAggregator.GetEvent<NodeIdChangedInSelectCadDeviceShell>().Publish((Parameter as SelectCadDeviceParameter).NodeId);
            }

            ResubscribeToCadDevicesShell();
        }

        private bool CreateDirectory(string fullDirectoryPath)
        {
            if (!Directory.Exists(fullDirectoryPath))
            {
                try
                {
                    Directory.CreateDirectory(fullDirectoryPath);
                }
                catch
                {
                    View.ShowDirectoryCreationError();
                    return false;
                }
            }
            else
            {
                View.ShowDirectoryAlreadyExistsError();
                return false;
            }

            return true;
        }

        private bool IsDirectoryEmpty(string targetPath)
        {
            var directoryInfo = new DirectoryInfo(targetPath);
            // True only when the folder has neither files nor subfolders; hidden entries count
            // too.
            return !directoryInfo.GetFiles().Any() && !directoryInfo.GetDirectories().Any();
        }

        private void SetVisibleDevicePropertyColumn(SelectCadDeviceParameter parameter)
        {
            // A node default takes precedence: with an id of 12 the ident column shows "12" and
            // Plant is ignored.
            if (_originalNode != null)
            {
                if (_originalNode.DefaultDevicePropertyDefinitionId.HasValue)
                {
                    View.ShowIdentNr(_originalNode.DefaultDevicePropertyDefinitionId.ToString());
                    return;
                }
            }

            if (!string.IsNullOrEmpty(parameter.Plant))
            {
                View.ShowIdentNr(parameter.Plant);
            }
        }

        private void SetCadType(CadType cadType)
        {
            // CAD types without a case here leave the captions unchanged.
            switch (cadType)
            {
                case CadType.Ruplan:
                    View.SetCaptionsToRuplan();
                    break;

                case CadType.Eplan:
                    View.SetCaptionsToEplan();
                    break;
            }
        }

        /// <summary>
        /// converts loaded devices into save-able file by creating a new first xml node
        /// </summary>
        private void WriteCombinationXml(string fileName)
        {
            var xDoc = new XmlDocument();
            var xDecl = xDoc.CreateXmlDeclaration("1.0", "utf-16", null);
            XmlNode xRoot = xDoc.CreateElement("Combination");

            xDoc.InsertBefore(xDecl, xDoc.DocumentElement);
            xDoc.AppendChild(xRoot);

            XmlNode xNode = xDoc.CreateElement("DeviceIds");
            xRoot.AppendChild(xNode);

            // Devices without an id are skipped; their element is created but never appended, so
            // the file holds only stored ids in list order.
            foreach (var device in View.CadDevice.Devices)
            {
                var deviceNode = xDoc.CreateElement("Id");
                if (device.Id != null)
                {
                    deviceNode.InnerText = device.Id.Value.ToString(CultureInfo.InvariantCulture);
                    xNode.AppendChild(deviceNode);
                }
            }

            // TG1
            xNode = xDoc.CreateElement("TG1");
            xNode.InnerText = View.CadDevice.Tg1;
            xRoot.AppendChild(xNode);

            // TD1
            xNode = xDoc.CreateElement("TD1");
            xNode.InnerText = View.CadDevice.Td1;
            xRoot.AppendChild(xNode);

            // TD2
            xNode = xDoc.CreateElement("TD2");
            xNode.InnerText = View.CadDevice.Td2;
            xRoot.AppendChild(xNode);

            // IsNeutral
            xNode = xDoc.CreateElement("IsNeutral");
            // Written as "1" or "0"; reading treats anything but "0" as true.
            xNode.InnerText = View.CadDevice.IsNeutral ? "1" : "0";
            xRoot.AppendChild(xNode);

            // Neutralisation
            xNode = xDoc.CreateElement("Neutralisation");
            // Stored as the enum's numeric value, which Enum.TryParse accepts when reading.
            xNode.InnerText = ((int)View.CadDevice.Neutralisation).ToString(CultureInfo.InvariantCulture);
            xRoot.AppendChild(xNode);

            // if it has no ending, we add a '.xml'

            if (!fileName.EndsWith(".xml"))
            {
                fileName += ".xml";
            }

            xDoc.Save(fileName);
            // The saved file is added to the list without re-reading the folder.
            View.AddDirectoryContent(new FileOrDirectoryItem(new FileInfo(fileName)));
        }

        /// <summary>
        /// reads xml file to get devices and add them to list
        /// </summary>
        private CadDevice ReadCombinationXml(string filePath)
        {
            var xDoc = new XmlDocument();
            // With no resolver, external resources referenced by the file are not fetched while
            // loading.
            xDoc.XmlResolver = null;
            xDoc.Load(filePath);

            // A file without a Combination root leaves the view's current device unchanged.
            if (xDoc.SelectSingleNode("/Combination") == null)
                return View.CadDevice;

            // Non-numeric id text makes int.Parse throw out of this method.
            var deviceIds = xDoc.SelectNodes("/Combination/DeviceIds/Id").Cast<XmlNode>().Select(node => int.Parse(node.InnerText)).ToList();
            var selectedDevices = _queryDevicesService.GetComposedDevicesByDeviceIds(deviceIds);

            // we need to make a clone of these devices before we operate with them
            var clonedList = new List<ComposedDevice>();
            foreach (var id in deviceIds)
            {
                try
                {
                    // Ids keep the file's order. An id that the service did not return, or
                    // returned more than once, makes Single throw and that id is skipped. Example:
                    // file ids 3 and 9 with only 3 found gives a list holding just a clone of 3.
                    clonedList.Add(selectedDevices.Single(x => x.Id == id).GetClone());
                }
                catch
                {
                    // fails silently
                }
            }

            CadDeviceNeutralisation neutralization;
            // The return value is ignored; if parsing fails, the out value is the enum's default.
            Enum.TryParse(xDoc.SelectSingleNode("/Combination/Neutralisation").InnerText, out neutralization);

            var cadDevice = new CadDevice
            {
                IsNeutral = xDoc.SelectSingleNode("/Combination/IsNeutral").InnerText != "0",
                Neutralisation = neutralization,
                Tg1 = xDoc.SelectSingleNode("/Combination/TG1").InnerText,
                Td1 = xDoc.SelectSingleNode("/Combination/TD1").InnerText,
                Td2 = xDoc.SelectSingleNode("/Combination/TD2").InnerText,
                Devices = clonedList
            };

            // The view gets the service's devices, while the returned device holds the clones.
            View.AddSelectedDevices(selectedDevices);

            return cadDevice;
        }

        private void FinishSelectDevices(List<ComposedDevice> devices)
        {
            // Devices without an id cannot be reloaded and are dropped before the query.
            var deviceIds = devices.Where(device => device.Id.HasValue).Select(device => device.Id.GetValueOrDefault()).ToList();

            // The same rule as when the selection shell opened, evaluated again now: exactly one
            // selected target device is replaced, any other count appends.
            if (View.GetNumberOfSelectedTargetDevices() != 1)
            {
                var selectedDevices = _queryDevicesService.GetComposedDevicesByDeviceIds(deviceIds);
                View.AddSelectedDevices(selectedDevices);
            }
            else
            {
                var selectedDevices = _queryDevicesService.GetComposedDevicesByDeviceIds(deviceIds);
                View.ReplaceSelectedDevice(selectedDevices);
            }
        }

        private void UnsubscribeDeviceSelectedEvents(List<ComposedDevice> devices)
        {
            SessionEventAggregator.GetEvent<DevicesSelectedEvent>().Unsubscribe(FinishSelectDevices);
            SessionEventAggregator.GetEvent<SelectCadDevicesShellClosedEvent>().Unsubscribe(FinishSelectDevices);
            // Clearing both flags lets the next SelectDevices open a new shell and subscribe
            // again.
            _isAlreadySubscribedToCadDeviceSelection = false;
            _selectCadDevicesShellIsAlreadyOpened = false;
        }

        private void ResubscribeToCadDevicesShell()
        {
            if (_isAlreadySubscribedToCadDeviceSelection)
                return;

            // The closed event is paired with the selection event, so a closing shell removes
            // these handlers and resets the flags.
            SessionEventAggregator.GetEvent<DevicesSelectedEvent>().Subscribe(FinishSelectDevices);
            SessionEventAggregator.GetEvent<SelectCadDevicesShellClosedEvent>().Subscribe(UnsubscribeDeviceSelectedEvents);
            _isAlreadySubscribedToCadDeviceSelection = true;
        }

        #endregion helper functions

        #endregion methods
    }
}
