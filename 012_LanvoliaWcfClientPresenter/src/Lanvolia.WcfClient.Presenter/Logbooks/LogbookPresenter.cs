/*
 * Shows a list of logbook entries, either for one node, for one device, or all entries of the
 * current user, and drives adding, editing, viewing, deleting and the rights dialogs for them.
 * Entry dialogs are opened by publishing a CreateShellEvent whose LogbookEntryParameter carries a
 * fresh ResultParameter. The presenter reads that result right after Publish and persists through
 * ILogbookService only on Ok. Selection changes and the edit-mode toggle both feed
 * UpdateViewButtons, which derives the button states from the entry's creator, the node or device
 * permission and _editMode.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Logbooks;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Logbooks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Logbook;

namespace Lanvolia.WcfClient.Presenter.Logbooks
{
    public class LogbookPresenter : SessionPresenter<ILogbookView>, ILogbookPresenter
    {
        #region FIELDS

        private readonly ILogbookService _logbookService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;

        private bool _editMode;
        /// <summary>
        /// Last entry reported by SelectionChanged. It decides which node or device a new entry is
        /// added to, and whose permission enables the add and edit-mode buttons.
        /// </summary>
        private LogbookEntryWithNodeOrDevice _selectedLogbookEntryItem;

        /// <summary>
        /// The fields below describe the node or device the logbook was opened for. They are
        /// assigned only in the node or device branch of OnViewLoaded and keep their defaults in
        /// show-all mode.
        /// </summary>
        private bool _hasInitialCreatePermission;
        private KindOfLogbookEntry _initialKindOfLogbookEntry;
        private Node _initialNode;
        private Device _initialDevice;

        #endregion

        #region CONSTRUCTORS

        public LogbookPresenter(
            ILogbookService logbookService,
            IApplicationContextProvider applicationContextProvider,
            IShowMessage showMessage,
            IEventAggregator eventAggregator
        ) : base(applicationContextProvider, showMessage)
        {
            _logbookService = logbookService;
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
        }

        #endregion

        #region METHODS

        public override void OnViewLoaded()
        {
            if (Parameter is LogbookParameter logbookParameter)
            {
                if (logbookParameter.ShowAllLogbookEntries)
                {
                    ShowAllLogbookEntries();
                }
                else
                {
                    if (logbookParameter.IsNode)
                    {
                        // NodeOrDeviceItem is cast according to IsNode; Id is nullable, and
                        // reading .Value throws if it is unset.
                        var node = (Node)logbookParameter.NodeOrDeviceItem;

                        var logbookEntries = _logbookService.GetLogbookEntriesForNode(node.Id.Value);
                        // Each loaded entry is tagged with its kind and node, so that once it is
                        // selected, AddNewLogbookEntry and UpdateViewButtons route it to this
                        // node.
                        logbookEntries.ForEach(
                            e =>
                            {
                                e.KindOfLogbookEntry = KindOfLogbookEntry.NodeEntry;
                                e.Node = (Node)logbookParameter.NodeOrDeviceItem;
                            }
                        );

                        _initialKindOfLogbookEntry = KindOfLogbookEntry.NodeEntry;
                        _initialNode = node;

                        // Fallback permission that UpdateViewButtons uses while no entry is
                        // selected.
                        _hasInitialCreatePermission = PermissionHelper.Nodes.HasPermissionForNodeLogbook.CreateAndUpdate(node);

                        View.ContextualElement = node;
                        View.RefreshStatusBar();

                        View.LogbookEntries = logbookEntries;
                    }
                    else
                    {
                        // The device branch mirrors the node branch, tagging entries with
                        // DeviceEntry and the device.
                        var device = (Device)logbookParameter.NodeOrDeviceItem;

                        var logbookEntries = _logbookService.GetLogbookEntriesForDevice(device.Id.Value);
                        logbookEntries.ForEach(
                            e =>
                            {
                                e.KindOfLogbookEntry = KindOfLogbookEntry.DeviceEntry;
                                e.Device = (Device)logbookParameter.NodeOrDeviceItem;
                            }
                        );

                        _initialKindOfLogbookEntry = KindOfLogbookEntry.DeviceEntry;
                        _initialDevice = device;

                        _hasInitialCreatePermission = PermissionHelper.Devices.HasPermissionForDeviceLogbook.CreateAndUpdate(device);

                        View.ContextualElement = device;
                        View.RefreshStatusBar();

                        View.LogbookEntries = logbookEntries;
                    }
                }
            }

            // Runs in every mode, including show-all, so the buttons start in a consistent state;
            // with no selection the delete, rights and details buttons are disabled.
            UpdateViewButtons(View.SelectedLogbookEntry);

            base.OnViewLoaded();
        }

        public void AddNewLogbookEntry()
        {
            // Starts empty; the entry shell fills it through CloneTo when the user saves.
            var logbookEntry = new LogbookEntryWithNodeOrDevice();

            var resultParameter = new ResultParameter();

            _eventAggregator.GetEvent<CreateShellEvent>()
            .Publish
            (
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.LogbookEntry,
                    Parameter = new LogbookEntryParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        LogbookEntry = logbookEntry,
                        EditMode = true,
                        AllowSwitchEditMode = false,
                        Result = resultParameter
                    },
                }
            );

            // resultParameter is read as soon as Publish returns. SaveLogbookEntry in
            // LogbookEntryPresenter sets Ok and CancelButtonClicked sets Cancel; anything but Ok
            // discards the new entry without a service call.
            if (resultParameter.Value != ResultParameter.ResultEnum.Ok)
            {
                return;
            }

            // With no selection, the target is the node or device the logbook was opened for.
            // Otherwise the new entry goes to the selected entry's node or device; for example,
            // selecting a device entry adds the new entry to that device.
            if (_selectedLogbookEntryItem == null)
            {
                logbookEntry = _initialKindOfLogbookEntry == KindOfLogbookEntry.DeviceEntry
                    ? AddDeviceLogbookEntry(logbookEntry, _initialDevice)
                    : AddNodeLobgookEntry(logbookEntry, _initialNode);
            }
            else
            {
                if (_selectedLogbookEntryItem.KindOfLogbookEntry == KindOfLogbookEntry.DeviceEntry)
                {
                    logbookEntry = AddDeviceLogbookEntry(logbookEntry, _selectedLogbookEntryItem.Device);
                }
                else
                {
                    logbookEntry = AddNodeLobgookEntry(logbookEntry, _selectedLogbookEntryItem.Node);
                }
            }

            // The local object has been replaced by the service result before it is listed, so the
            // list holds what the service returned.
            View.LogbookEntries.Add(logbookEntry);
            View.MoveToLogbookEntry(logbookEntry);

            UpdateViewButtons(logbookEntry);
        }

        public void EditLogbookEntry(LogbookEntryWithNodeOrDevice entry)
        {
            var resultParameter = new ResultParameter();

            // Opens the same entry instance in edit mode with the toggle allowed. On Ok the shell
            // has already copied the edits into entry, which Save then persists.
            _eventAggregator.GetEvent<CreateShellEvent>()
            .Publish
            (
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.LogbookEntry,
                    Parameter = new LogbookEntryParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        LogbookEntry = entry,
                        EditMode = true,
                        AllowSwitchEditMode = true,
                        Result = resultParameter
                    },
                }
            );

            if (resultParameter.Value != ResultParameter.ResultEnum.Ok)
            {
                return;
            }

            Save(entry);
            View.RequeryThumbnail(entry);
        }

        public void ShowLogbookEntry(LogbookEntryWithNodeOrDevice entry)
        {
            var resultParameter = new ResultParameter();

            // The creator check uses View.SelectedLogbookEntry. With _editMode true, the creator
            // gets the dialog in edit mode with the toggle enabled; any other user gets it
            // read-only with the toggle disabled.
            var isCreatedByMyself = _applicationContextProvider.User.Id == View.SelectedLogbookEntry.UserIdCreated;

            _eventAggregator.GetEvent<CreateShellEvent>()
            .Publish
            (
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.LogbookEntry,
                    Parameter = new LogbookEntryParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        LogbookEntry = entry,
                        EditMode = _editMode && isCreatedByMyself,
                        AllowSwitchEditMode = isCreatedByMyself,
                        Result = resultParameter
                    },
                }
            );

            if (resultParameter.Value != ResultParameter.ResultEnum.Ok)
            {
                return;
            }

            Save(entry);
            View.RequeryThumbnail(entry);
        }

        public void ShowAllLogbookEntries()
        {
            // This presenter does not tag the entries returned here with a kind, node or device.
            View.LogbookEntries = _logbookService.GetAllLogbookEntriesForCurrentUser().ToList();
        }

        public string GetLanguageCode()
        {
            return _applicationContextProvider.User.ConfigData.Custom.DataLanguage;
        }

        public void DeleteLogbookEntry(LogbookEntryWithNodeOrDevice entry)
        {
            // Declining the confirmation leaves both the service and the list untouched; the entry
            // is removed from the list only after the service call returns.
            if (!View.AskIfLogbookEntryShouldReallyBeDeleted())
            {
                return;
            }

            _logbookService.DeleteLogbookEntry(entry);

            View.LogbookEntries.Remove(entry);
        }

        public void SelectionChanged(LogbookEntryWithNodeOrDevice entry)
        {
            // Stored before UpdateViewButtons runs, because that method reads the permission from
            // _selectedLogbookEntryItem rather than from its argument.
            _selectedLogbookEntryItem = entry;

            UpdateViewButtons(entry);
        }

        public void ShowSetRightsForEntryShell(LogbookEntry entry)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SetRightsForEntryShell,
                Parameter = new SetRightsForEntryShellParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    LogbookEntry = entry
                }
            });
        }

        public void ShowSetRightsForEntityShell()
        {
            // NodeType falls back to Undefined when the logbook was not opened for a node, that
            // is, for a device or in show-all mode.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SetRightsForEntityShell,
                Parameter = new SetRightsForEntityShellParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    NodeType = _initialNode?.NodeType ?? NodeType.Undefined
                }
            });
        }

        public void ChangeEditMode(bool enable)
        {
            _editMode = enable;
            // Refreshes the buttons for the view's current selection, so the delete and add
            // buttons follow the new mode immediately.
            UpdateViewButtons(View.SelectedLogbookEntry);
        }

        private LogbookEntryWithNodeOrDevice AddNodeLobgookEntry(LogbookEntryWithNodeOrDevice logbookEntry, Node node)
        {
            // Mapper.Map builds a new LogbookEntryWithNodeOrDevice from the entry's LogbookEntry
            // members. The entry the service returns replaces the parameter and gets its node and
            // kind set here, so that selecting it later routes correctly.
            logbookEntry = _logbookService.AddNewLogbookEntryForNode(
                node.Id.Value,
                AutoMapper.Mapper.Map<LogbookEntry, LogbookEntryWithNodeOrDevice>(logbookEntry)
            );

            logbookEntry.Node = node;
            logbookEntry.KindOfLogbookEntry = KindOfLogbookEntry.NodeEntry;

            return logbookEntry;
        }

        /// <summary>
        /// Device counterpart of AddNodeLobgookEntry.
        /// </summary>
        private LogbookEntryWithNodeOrDevice AddDeviceLogbookEntry(LogbookEntryWithNodeOrDevice logbookEntry, Device device)
        {
            logbookEntry = _logbookService.AddNewLogbookEntryForDevice(
                device.Id.Value,
                AutoMapper.Mapper.Map<LogbookEntry, LogbookEntryWithNodeOrDevice>(logbookEntry)
            );

            logbookEntry.Device = device;
            logbookEntry.KindOfLogbookEntry = KindOfLogbookEntry.DeviceEntry;

            return logbookEntry;
        }

        /// <summary>
        /// Null entries are ignored instead of being sent to the service.
        /// </summary>
        private void Save(LogbookEntry entry)
        {
            if (entry == null)
            {
                return;
            }

            _logbookService.SaveLogbookEntry(entry);
        }

        private void UpdateViewButtons(LogbookEntry entry)
        {
            // The delete and entry-rights buttons need both authorship and edit mode. For example,
            // an entry created by the current user stays non-deletable until edit mode is switched
            // on. The details button only needs an entry.
            if (entry != null)
            {
                View.SetDeleteButton(entry.UserIdCreated == _applicationContextProvider.User.Id && _editMode);
                View.SetSetRightsForEntryButton(entry.UserIdCreated == _applicationContextProvider.User.Id && _editMode);
                View.EnableShowDetailsButton(true);
            }
            else
            {
                View.SetDeleteButton(false);
                View.SetSetRightsForEntryButton(false);
                View.EnableShowDetailsButton(false);
            }

            // The create permission comes from the selected entry's node or device. It falls back
            // to the permission of the opened node or device when nothing is selected or the
            // selection has neither kind.
            var hasPermissionForSelectedLogbookEntryItem = false;

            if (_selectedLogbookEntryItem?.KindOfLogbookEntry == KindOfLogbookEntry.NodeEntry)
            {
                hasPermissionForSelectedLogbookEntryItem = PermissionHelper.Nodes.HasPermissionForNodeLogbook.CreateAndUpdate(_selectedLogbookEntryItem.Node);
            }
            else if (_selectedLogbookEntryItem?.KindOfLogbookEntry == KindOfLogbookEntry.DeviceEntry)
            {
                hasPermissionForSelectedLogbookEntryItem = PermissionHelper.Devices.HasPermissionForDeviceLogbook.CreateAndUpdate(_selectedLogbookEntryItem.Device);
            }
            else
            {
                hasPermissionForSelectedLogbookEntryItem = _hasInitialCreatePermission;
            }

            // Die Schaltfläche "Bearbeitungsmodus" muss deaktiviert sein, wenn der Benutzer keine Berechtigung hat,
            // Einträge in die Betriebsbücher dieses Knotens bzw. Gerätes zu erstellen.
            View.EnableRibbonButtonEditMode(hasPermissionForSelectedLogbookEntryItem);

            // Die Schaltfläche "neuer Eintrag" muss deaktiviert sein, wenn der Benutzer keine Berechtigung hat,
            // Einträge in die Betriebsbücher dieses Knotens bzw. Gerätes zu erstellen,
            // oder wenn man nicht im Bearbeitungsmodus ist.

            View.SetAddButton(hasPermissionForSelectedLogbookEntryItem && _editMode);
            View.CheckRibbonButtonEditMode(_editMode);

            // The entity-rights button follows edit mode alone, without the create permission.
            View.SetRightsForEntityButton(_editMode);
        }
        #endregion
    }
}
