/*
 * Drives a device grid view. It keeps the current grid selection, turns it into enabled or
 * disabled view buttons based on the selection, EditMode and the user's permissions, and turns
 * each button action into a CreateShellRequest published through the Prism event aggregator.
 * SelectedDeviceChanged stores the selection and re-runs EnableViewButtons, so each Show method
 * reads the same _selectedDevice that set its button state. OnViewLoaded subscribes to two reload
 * events and OnViewCleanup removes both subscriptions. Adding logbook entries and editing
 * manufacturer details read a ResultParameter back after publishing, then call a service to save.
 */
using System.Linq;
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Extensions;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.EqualityComparer;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Parameters.Logbooks;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;
using Lanvolia.WcfClient.Common.Entities.Logbooks;
using System.Threading;
using Evlevel.Common.Extensions;
using Lanvolia.WcfClient.Presenter.Properties;
using AutoMapper;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;

namespace Lanvolia.WcfClient.Presenter.Devices
{
    /// <summary>
    /// Presenter shared by device grids. It holds no device list of its own; every list it uses is
    /// read from View (Devices, SelectedDevices, GetValidDevicesInCorrectOrder) at the moment an
    /// action runs.
    /// </summary>
    public class DevicesBaseGridPresenter : SessionPresenter<IDevicesGridView>, IDevicesBaseGridPresenter
    {
        #region Private fields

        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IManufacturerCompanyDataService _manufacturerCompanyDataService;
        private readonly IManufacturerService _manufacturerService;
        private readonly IQueryDevicesService _queryDevicesService;
        private readonly IEventAggregator _eventAggregator;
        private readonly ILogbookService _logbookService;
        private readonly IPermissionService _permissionService;
        /// <summary>
        /// Belongs to the most recent composed-device reload. A newer reload cancels it and
        /// replaces it, so only the latest request for a row can finish.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// The focused grid row, or null. SelectedDeviceChanged never stores an item without an Id
        /// here, so a non-null value normally carries an Id.
        /// </summary>
        private Device _selectedDevice;

        #endregion

        #region Ctor

        /// <summary>
        /// Dependencies are stored as they are given and nothing is loaded here. Button state and
        /// event subscriptions start only in OnViewLoaded.
        /// </summary>
        public DevicesBaseGridPresenter(IApplicationContextProvider applicationContextProvider,
            IEventAggregator eventAggregator, ILogbookService logbookService,
            IManufacturerCompanyDataService manufacturerCompanyDataService, IManufacturerService manufacturerService,
            IPermissionService permissionService, IQueryDevicesService queryDevicesService, IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _manufacturerCompanyDataService = manufacturerCompanyDataService;
            _manufacturerService = manufacturerService;
            _queryDevicesService = queryDevicesService;
            _eventAggregator = eventAggregator;
            _logbookService = logbookService;
            _permissionService = permissionService;
        }

        #endregion

        #region Private properties

        /// <summary>
        /// True only when a row is selected, the user holds the global ReadContactPersons
        /// permission, and that row's manufacturer is ranked Premium. It gates both the
        /// contact-persons button and ShowResponsableManufacturerUsers.
        /// </summary>
        private bool UserIsAllowedToReadContactPerson =>
            _selectedDevice != null 
            && applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ReadContactPersons)
            && _selectedDevice.ManufacturerRanking == ManufacturerRanking.Premium;

        /// <summary>
        /// Reads every manufacturer from the manufacturer service cache. Returns true as soon as
        /// one of them grants AddDevice, so a single permitted manufacturer enables both add
        /// buttons.
        /// </summary>
        private bool UserIsAllowedToAddNewDevicesForAtLeastOneManufacturer =>
            _manufacturerService.GetAllManufacturersFromCache().Any(m => m.HasPermission(ManufacturerPermissionFunction.AddDevice));

        /// <summary>
        /// Every selected item must be a device or device-group item and carry an UpdateDevice
        /// permission in its current-user list; a null list counts as not allowed. All() returns
        /// true on an empty selection.
        /// </summary>
        private bool UserIsAllowedToUpdateDevicesForAllSelectedDevices =>
            View.SelectedDevices.All(d => d.IsDeviceOrDeviceGroupItem()
                && d.ManufacturerPermissionsForCurrentUser != null
                && d.ManufacturerPermissionsForCurrentUser.Contains(ManufacturerPermissionFunction.UpdateDevice));

        #endregion

        #region Init and Cleanup

        /// <summary>
        /// Sets button states before subscribing, so the view starts in a consistent state even if
        /// no selection event has arrived yet.
        /// </summary>
        public override void OnViewLoaded()
        {
            EnableViewButtons();
            RegisterEvents();
            base.OnViewLoaded();
        }

        /// <summary>
        /// Removes the subscriptions made in OnViewLoaded, so reload events stop reaching a view
        /// that has been cleaned up.
        /// </summary>
        public override void OnViewCleanup()
        {
            UnregisterEvents();
            base.OnViewCleanup();
        }

        #endregion

        /// <summary>
        /// Called by the view when the focused row changes. Passing null clears the selection.
        /// </summary>
        public void SelectedDeviceChanged(Device selectedDevice)
        {
            _selectedDevice = selectedDevice;

            if (_selectedDevice != null)
            {
                // An item without an Id, for example a row not yet saved, is treated as no
                // selection. The Show methods that guard on null then simply return.
                if (!_selectedDevice.Id.HasValue)
                {
                    _selectedDevice = null;
                }
            }

            // Re-evaluated on every selection change because most button states depend on
            // _selectedDevice.
            EnableViewButtons();
        }

        /// <summary>
        /// Opens an empty, editable device detail shell. It needs no selection; whether the user
        /// may add is checked only through the button state.
        /// </summary>
        public void ShowAddDeviceShell()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DeviceDetailShell,
                Parameter = new DeviceDetailParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    ReadOnly = false,
                    IsNewDevice = true,
                    EnableEditMode = true
                }
            });
        }

        /// <summary>
        /// Same as ShowAddDeviceShell, except IsDeviceGroup marks the new item as a device group.
        /// </summary>
        public void ShowAddDeviceGroupShell()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DeviceDetailShell,
                Parameter = new DeviceDetailParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    ReadOnly = false,
                    IsNewDevice = true,
                    IsDeviceGroup = true,
                    EnableEditMode = true
                }
            });
        }

        /// <summary>
        /// Hands the selected device object itself to the comparables shell rather than only its
        /// id.
        /// </summary>
        public void ShowComparables()
        {
            if (_selectedDevice == null)
            {
                return;
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DeviceComparablesShell,
                Parameter = new DeviceComparablesParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Device = _selectedDevice
                }
            });
        }

        /// <summary>
        /// The id check repeats the SelectedDeviceChanged rule so the Id.Value read further down
        /// cannot fail.
        /// </summary>
        public void ShowDeviceDetailShell()
        {
            if (_selectedDevice == null || !_selectedDevice.Id.HasValue)
            {
                return;
            }

            // If the grid already holds ComposedDevice rows they are cast as they are; otherwise
            // the plain Device rows are mapped to ComposedDevice. Either way the order is the
            // view's valid-device order, which is the browse order in the detail shell.
            var composedDevices = View.Devices.OfType<ComposedDevice>().Any()
                ? View.GetValidDevicesInCorrectOrder().Cast<ComposedDevice>()
                : View.GetValidDevicesInCorrectOrder().Map<Device, ComposedDevice>();

            // CurrentBrowsePosition is fixed at 1 rather than the selected row's index.
            // DeviceIdToLoad picks the device to show first, and DeviceIdsToBrowse holds each (id,
            // kind) pair only once, using the pair comparer.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DeviceDetailShell,
                Parameter = new DeviceDetailParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    DeviceIdToLoad = _selectedDevice.Id.Value,
                    ReadOnly = false,
                    IsNewDevice = false,
                    EnableEditMode = EditMode,
                    OriginalComposedDevices = composedDevices.Distinct(new ComposedDeviceComparer()).ToList(),
                    CurrentBrowsePosition = 1,
                    DeviceIdsToBrowse = composedDevices
                        .Select(d => new DeviceIdWithKindOfDeviceToBrowse { Id = d.Id.Value, KindOfDevice = d.KindOfDevice })
                        .Distinct(new DeviceIdWithKindOfDeviceToBrowseComparer()).ToList()
                }
            });
        }

        /// <summary>
        /// Same as ShowDeviceDetailShell, except IsDeviceGroup is true so the shell opens the
        /// selection as a device group.
        /// </summary>
        public void ShowDeviceGroupDetailShell()
        {
            if (_selectedDevice == null || !_selectedDevice.Id.HasValue)
            {
                return;
            }

            var composedDevices = View.Devices.OfType<ComposedDevice>().Any()
                ? View.GetValidDevicesInCorrectOrder().Cast<ComposedDevice>()
                : View.GetValidDevicesInCorrectOrder().Map<Device, ComposedDevice>();

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DeviceDetailShell,
                Parameter = new DeviceDetailParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    DeviceIdToLoad = _selectedDevice.Id.Value,
                    ReadOnly = false,
                    IsNewDevice = false,
                    IsDeviceGroup = true,
                    EnableEditMode = EditMode,
                    OriginalComposedDevices = composedDevices.Distinct(new ComposedDeviceComparer()).ToList(),
                    CurrentBrowsePosition = 1,
                    DeviceIdsToBrowse = composedDevices
                        .Select(d => new DeviceIdWithKindOfDeviceToBrowse { Id = d.Id.Value, KindOfDevice = d.KindOfDevice })
                        .Distinct(new DeviceIdWithKindOfDeviceToBrowseComparer()).ToList()
                }
            });
        }

        /// <summary>
        /// Creates an empty entry, lets the logbook entry shell fill it, then writes that one entry
        /// to every selected device.
        /// </summary>
        public void AddLogbookEntriesForSelectedDevices()
        {
            // The shell receives these objects by reference, which is how the entered text and the
            // user's choice come back here.
            var logbookEntry = new LogbookEntryWithNodeOrDevice();
            var result = new ResultParameter();

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.LogbookEntryShell,
                Parameter = new LogbookEntryParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    LogbookEntry = logbookEntry,
                    EditMode = true,
                    AllowSwitchEditMode = false,
                    Result = result
                }
            });

            // This check runs right after Publish, so it only sees a value the shell wrote into
            // result before Publish returned. Anything other than Ok, such as a cancel, ends here
            // without saving.
            if (result.Value != ResultParameter.ResultEnum.Ok)
            {
                return;
            }

            // Ids are collected only after the dialog closes, so the selection at that point is
            // what is used. The button is only enabled when every selected item is a Device.
            var deviceIds = View.SelectedDevices.Select(d => d.Id.Value).ToList();

            // One service call for all ids. For three selected devices, the same entry is added to
            // each of the three.
            _logbookService.AddNewLogbookEntriesForDevices(deviceIds, logbookEntry);
        }

        /// <summary>
        /// Returns the data language from the user's custom configuration, not the UI language.
        /// </summary>
        public string GetLanguageCode()
        {
            return _applicationContextProvider.User.ConfigData.Custom.DataLanguage;
        }

        /// <summary>
        /// Uses only the first selected item, SelectedDevices[0], and turns it into a
        /// UniversalApproval before deciding which shell to open.
        /// </summary>
        public void ShowUniversalApprovalDetailShell()
        {
            UniversalApproval selectedItem;

            // Known row types are used directly or mapped with AutoMapper. Any other type is
            // replaced by a new UniversalApproval that carries only the item's Id.
            if (View.SelectedDevices[0] is UniversalApproval)
            {
                selectedItem = (UniversalApproval) View.SelectedDevices[0];
            }
            else if (View.SelectedDevices[0] is NodeDeviceLinkHistoryActionEntryWithDevice)
            {
                selectedItem = Mapper.Map<NodeDeviceLinkHistoryActionEntryWithDevice, UniversalApproval>(View.SelectedDevices[0] as NodeDeviceLinkHistoryActionEntryWithDevice);
            }
            else if (View.SelectedDevices[0] is ComposedDeviceWithNodeNameAndType)
            {
                selectedItem = Mapper.Map<ComposedDeviceWithNodeNameAndType, UniversalApproval>((ComposedDeviceWithNodeNameAndType) View.SelectedDevices[0]);
            }
            else
            {
                selectedItem = new UniversalApproval { Id = View.SelectedDevices[0].Id };
            }

            // at least one node has write permission
            var userIsAllowedToAddOrUpdateUniversalApproval = selectedItem.Nodes.Any(n => n.HasPermission(NodePermissionFunction.UpdateStoredApprovedDevices))
                || (selectedItem.ApprovedInNodePermissionsForCurrentUser?.EmptyListIfNull().Contains(NodePermissionFunction.UpdateStoredApprovedDevices) ?? false);

            var isThereAtLeastOneComposedDeviceInDevices = View.Devices.OfType<ComposedDevice>().Any();
            // An item without a ReferenceUniversalApprovalId counts as a reference dataset. Only
            // reference datasets can be switched to edit mode in the shells.
            var isReferenceDataset = selectedItem.ReferenceUniversalApprovalId == null;

            // Built the same way as in ShowDeviceDetailShell so the universal approval shell can
            // browse the same grid rows.
            var composedDevices = isThereAtLeastOneComposedDeviceInDevices
                ? View.GetValidDevicesInCorrectOrder().Cast<ComposedDevice>()
                : View.GetValidDevicesInCorrectOrder().Map<Device, ComposedDevice>();

            // An item with an ApprovedInNodeId opens the editable detail shell. Without one it
            // opens the history variant, which never starts in edit mode.
            if (selectedItem.ApprovedInNodeId != null)
            {
                CreateUniversalApprovalDetailShell(userIsAllowedToAddOrUpdateUniversalApproval, isReferenceDataset, selectedItem, composedDevices);
            }
            else
            {
                CreateUniversalApprovalHistoryShell(userIsAllowedToAddOrUpdateUniversalApproval, isReferenceDataset, selectedItem, composedDevices);
            }
        }

        /// <summary>
        /// Id may still be null at this point in principle, and is passed on as a nullable. The
        /// kind decides whether the history shell treats the item as a universal approval or as a
        /// device.
        /// </summary>
        public void ShowDeviceHistoryShell()
        {
            if (_selectedDevice == null)
            {
                return;
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DeviceOrUniversalApprovalHistoryShell,
                Parameter = new DeviceOrUniversalApprovalHistoryParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    DeviceId = _selectedDevice.Id,
                    IsUniversalApproval = _selectedDevice.KindOfDevice == KindOfDevice.UniversalApproval
                }
            });
        }

        /// <summary>
        /// The logbook shell receives the selected item itself, with IsDevice telling it the item
        /// is a device rather than a node.
        /// </summary>
        public void ShowLogbook()
        {
            if (_selectedDevice == null || !_selectedDevice.Id.HasValue)
            {
                return;
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.LogbookShell,
                Parameter = new LogbookParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    IsDevice = true,
                    NodeOrDeviceItem = _selectedDevice
                }
            });
        }

        /// <summary>
        /// Casts every selected item to ComposedDevice. The mass edit button is only enabled when
        /// all selected items are device or device-group items and the user may update each one.
        /// </summary>
        public void ShowMassEditView()
        {
            // EditMode is passed on, so the mass edit shell opens in the grid's current mode.
            var parameter = new MassEditComposedDeviceParameter
            {
                CallingForm = View.ParentFormOrSelf,
                ComposedDevices = View.SelectedDevices.Cast<ComposedDevice>().ToList(),
                EditMode = EditMode
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.MassEditComposedDevices,
                Parameter = parameter
            });
        }

        public void ShowDeviceNavigationShell()
        {
            // The null-conditional covers both a missing selection and a selection without an Id
            // in one test.
            if (_selectedDevice?.Id == null)
            {
                return;
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DeviceNavigationShell,
                Parameter = new DeviceNavigationParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Device = _selectedDevice
                }
            });
        }

        /// <summary>
        /// Passes the grid's EditMode on, so predecessor and successor links can only be changed
        /// while the grid is in edit mode.
        /// </summary>
        public void ShowPredecessorOrSuccessorDeviceShell()
        {
            if (_selectedDevice == null)
            {
                return;
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.PredecessorOrSuccessorDeviceShell,
                Parameter = new DeviceSuccessorsParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    EditMode = EditMode,
                    Device = _selectedDevice
                }
            });
        }

        /// <summary>
        /// Reloads the selected items as composed devices through the query service before the task
        /// shell opens, so the shell gets complete device data rather than the grid rows.
        /// </summary>
        public void ShowRequestDeviceForMflTask()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.TaskRequestDeviceAprovalForMfl,
                Parameter = new TaskRequestDeviceApprovalParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Devices = _queryDevicesService.GetComposedDevicesByDeviceIds(View.SelectedDevices.Select(d => d.Id.Value).ToList()).Cast<Device>().ToList()
                }
            });
        }

        /// <summary>
        /// Same as ShowRequestDeviceForMflTask but opens the project approval request shell.
        /// </summary>
        public void ShowRequestDeviceForProjectTask()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.TaskRequestDeviceAprovalForProject,
                Parameter = new TaskRequestDeviceApprovalParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Devices = _queryDevicesService.GetComposedDevicesByDeviceIds(View.SelectedDevices.Select(d => d.Id.Value).ToList()).Cast<Device>().ToList()
                }
            });
        }

        /// <summary>
        /// Checks the contact-person permission again instead of relying only on the button state,
        /// since this method can be reached while the button is disabled.
        /// </summary>
        public void ShowResponsableManufacturerUsers()
        {
            if (!UserIsAllowedToReadContactPerson)
            {
                return;
            }

            // The responsible users are looked up by the selected device's ManufacturerId while
            // the request is being built. The shell opens read-only but may switch to edit mode.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.UserDetail,
                Parameter = new PersonWithContactDataParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Caption = StringResources.LID_ManufacturerContactPersons,
                    ListOfUser = _permissionService.GetResponsibleUserForManufacturer(_selectedDevice.ManufacturerId),
                    ItemForStatusBar = _selectedDevice,
                    EditMode = false,
                    AllowSwitchEditMode = true
                }
            });
        }

        /// <summary>
        /// Opens the linked-data shell for the selected device. It requires an Id, like the detail
        /// shells.
        /// </summary>
        public void ShowRtfDataForAllLinkedItems()
        {
            if (_selectedDevice == null || !_selectedDevice.Id.HasValue)
            {
                return;
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.ShowLinkedDataForDevice,
                Parameter = new LinkedDataForDeviceParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Device = _selectedDevice
                }
            });
        }

        /// <summary>
        /// Passes the raw selected rows without reloading them. Whether the user may start the task
        /// is checked only when the button is enabled.
        /// </summary>
        public void ShowTaskDeviceTask()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.TaskDeviceTask,
                Parameter = new TaskDeviceTaskParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Devices = View.SelectedDevices.ToList()
                }
            });
        }

        /// <summary>
        /// Recomputes the enabled state of every toolbar button from the current selection,
        /// EditMode and permissions. It runs on view load and on every selection change.
        /// </summary>
        public void EnableViewButtons()
        {
            var isDevice = _selectedDevice != null && _selectedDevice.IsDeviceOrDeviceGroupItem();
            var isUniversalApproval = _selectedDevice != null && _selectedDevice.KindOfDevice == KindOfDevice.UniversalApproval;
            // A universal approval whose ManufacturerId is -1 counts as global here. Only the
            // manufacturer details button treats it differently.
            var isGlobalUniversalApproval = isUniversalApproval && _selectedDevice.ManufacturerId == -1;

            // An empty selection makes containsOnlyDevices true but containsAtLeastOneDevice
            // false. The logbook entry button uses both, so it stays disabled. Example: two
            // Devices plus one UniversalApproval gives true for "at least one" and false for
            // "only", so it is also disabled.
            var containsOnlyDevices = View.SelectedDevices.All(d => d.KindOfDevice == KindOfDevice.Device);
            var containsAtLeastOneDevice = View.SelectedDevices.Any(d => d.KindOfDevice == KindOfDevice.Device);

            View.EnableDeviceDetailViewButton(isDevice || isUniversalApproval);
            View.EnableShowDeviceHistoryButton(isDevice || isUniversalApproval);
            View.EnableShowNavigationButton(isDevice);
            View.EnableShowResponsibleManufacturerUsersButton(UserIsAllowedToReadContactPerson);
            View.EnableShowPredecessorOrSuccessorDeviceButton(isDevice);
            View.EnableComparablesButton(isDevice);
            // Users recognised by LanvoliaSpecialUsers from their login name never get the logbook
            // buttons, whatever they have selected.
            View.EnableShowLogbookButton(isDevice && !LanvoliaSpecialUsers.IsSpecialUser(applicationContextProvider.User.LoggedInUser.UserName));
            View.EnableAddLogbookEntriesButton(containsAtLeastOneDevice && containsOnlyDevices && !LanvoliaSpecialUsers.IsSpecialUser(applicationContextProvider.User.LoggedInUser.UserName) && EditMode);
            View.EnableShowRtfDataForAllLinkedItemsButton(isDevice);
            View.EnableManufacturerDetailsButton(isDevice || (isUniversalApproval && !isGlobalUniversalApproval));
            // The three task buttons delegate to PermissionHelper rules that receive the whole
            // selection and the context provider.
            View.EnableTaskDeviceTaskButton(PermissionHelper.Devices.HasPermissionForDeviceTask.Apply(applicationContextProvider, View.SelectedDevices));
            View.EnableRequestDeviceForProjectTaskButton(PermissionHelper.Devices.HasPermissionForRequestProjectApprovalTask.Apply(applicationContextProvider, View.SelectedDevices));
            View.EnableRequestDeviceForMflTaskButton(PermissionHelper.Devices.HasPermissionForRequestMflApprovalTask.Apply(applicationContextProvider, View.SelectedDevices));
            // With an empty selection both All checks are true, so the mass edit button then
            // depends only on EditMode.
            View.EnableMassEditButton(View.SelectedDevices.All(d => d.IsDeviceOrDeviceGroupItem()) && EditMode && UserIsAllowedToUpdateDevicesForAllSelectedDevices);
            // Both add buttons share the same condition: edit mode plus at least one manufacturer
            // that allows adding devices.
            View.EnableAddDeviceButton(UserIsAllowedToAddNewDevicesForAtLeastOneManufacturer && EditMode);
            View.EnableAddDeviceGroupButton(UserIsAllowedToAddNewDevicesForAtLeastOneManufacturer && EditMode);
            View.EnableShowAccompanyingDevicesButton(isUniversalApproval);
        }

        /// <summary>
        /// Loads the manufacturer of the selected row, shows it in the detail shell, and saves it
        /// afterwards if the user could edit it and confirmed.
        /// </summary>
        public void ShowManufacturerDetails()
        {
            if (_selectedDevice == null)
            {
                return;
            }

            var result = new ResultParameter();
            var manufacturer = _manufacturerService.GetManufacturerById(_selectedDevice.ManufacturerId);
            // A manufacturer without stored company contact data gets an empty CompanyData, so the
            // shell always receives an object.
            var companyData = _manufacturerCompanyDataService.GetCompanyContactDataForManufacturer(manufacturer.Id.Value) ?? new CompanyData();

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.ManufacturerDetail,
                Parameter = new ManufacturerDetailParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Manufacturer = manufacturer,
                    CompanyData = companyData,
                    EditMode = EditMode,
                    AllowSwitchEditMode = manufacturer.IsAllowedToUpdateManufacturer(applicationContextProvider.User),
                    AllowEditManufacturerData = manufacturer.IsAllowedToUpdateManufacturer(applicationContextProvider.User),
                    AllowEditManufacturerRanking = manufacturer.IsAllowedToEditManufacturerRanking(),
                    AllowEditManufacturerProprietaryData = manufacturer.IsAllowedToEditManufacturerProprietaryData(),
                    Result = result
                }
            });

            // The update permission is checked again after the shell closes, so a user without
            // that right never reaches the save, even if result is Ok.
            if (!manufacturer.IsAllowedToUpdateManufacturer(applicationContextProvider.User))
            {
                return;
            }

            if (result.Value != ResultParameter.ResultEnum.Ok)
            {
                return;
            }

            // Saves the same manufacturer instance that was handed to the shell, so any changes
            // the shell made to it are the ones stored.
            _manufacturerService.SaveManufacturer(manufacturer);
        }

        #region Private methods

        /// <summary>
        /// Opens the detail shell for the selected universal approval
        /// </summary>
        private void CreateUniversalApprovalDetailShell(bool userIsAllowedToAddOrUpdateUniversalApproval, bool isReferenceDataset,
            UniversalApproval selectedItem, IEnumerable<ComposedDevice> devices)
        {
           // The editable variant. Edit mode starts only when the grid is in EditMode, the user
           // has node write permission, and the item is a reference dataset. The non-short-circuit
           // & gives the same result as && on these bools.
           _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.UniversalApprovalDetail,
                Parameter = new UniversalApprovalDetailParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    AllowSwitchEditMode = userIsAllowedToAddOrUpdateUniversalApproval & isReferenceDataset,
                    EditMode = EditMode & userIsAllowedToAddOrUpdateUniversalApproval & isReferenceDataset,
                    UniversalApproval = selectedItem,
                    IsNewUniversalApproval = false,
                    OriginalComposedDevices = devices.Distinct(new ComposedDeviceComparer()).ToList(),
                    CurrentBrowsePosition = 1,
                    DeviceIdsToBrowse = devices.Select(d => new DeviceIdWithKindOfDeviceToBrowse { Id = d.Id.Value, KindOfDevice = d.KindOfDevice })
                        .Distinct(new DeviceIdWithKindOfDeviceToBrowseComparer()).ToList()
                }
            });
        }

        /// <summary>
        /// Opens the read-only history shell for the selected universal approval
        /// </summary>
        private void CreateUniversalApprovalHistoryShell(bool userIsAllowedToAddOrUpdateUniversalApproval, bool isReferenceDataset,
            UniversalApproval selectedItem, IEnumerable<ComposedDevice> devices)
        {
            // Uses the same shell name as the detail variant but a
            // UniversalApprovalHistoryParameter. EditMode is always false, and the browse list
            // holds only the selected item's id as a UniversalApproval, so there is nothing to
            // browse beyond it.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.UniversalApprovalDetail,
                Parameter = new UniversalApprovalHistoryParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    AllowSwitchEditMode = userIsAllowedToAddOrUpdateUniversalApproval & isReferenceDataset,
                    EditMode = false,
                    UniversalApproval = selectedItem,
                    IsNewUniversalApproval = false,
                    OriginalComposedDevices = devices.Distinct(new ComposedDeviceComparer()).ToList(),
                    CurrentBrowsePosition = 1,
                    DeviceIdsToBrowse = new[] { selectedItem.Id }.Select(d => new DeviceIdWithKindOfDeviceToBrowse { Id = d.Value, KindOfDevice = KindOfDevice.UniversalApproval })
                        .Distinct(new DeviceIdWithKindOfDeviceToBrowseComparer()).ToList()
                }
            });
        }

        #endregion

        #region Events

        /// <summary>
        /// Each subscription is paired with an Unsubscribe in UnregisterEvents. They must stay
        /// matched so cleanup removes exactly these handlers.
        /// </summary>
        private void RegisterEvents()
        {
            _eventAggregator.GetEvent<RequestReloadDevicesGridEvent>().Subscribe(RequestRefreshGrid);
            _eventAggregator.GetEvent<RequestReloadComposedDeviceEvent>().Subscribe(RequestReloadComposedDevice);
        }

        private void UnregisterEvents()
        {
            _eventAggregator.GetEvent<RequestReloadDevicesGridEvent>().Unsubscribe(RequestRefreshGrid);
            _eventAggregator.GetEvent<RequestReloadComposedDeviceEvent>().Unsubscribe(RequestReloadComposedDevice);
        }

        /// <summary>
        /// The event payload string is ignored; any reload request refreshes the whole grid.
        /// </summary>
        private void RequestRefreshGrid(string obj)
        {
            View.RefreshGrid();
        }

        /// <summary>
        /// Reloads a single composed device and copies it over its existing grid row instead of
        /// reloading the full grid. Grids that do not show composed devices ignore the event.
        /// </summary>
        private async void RequestReloadComposedDevice(int deviceId)
        {
            if (!View.IsComposedDevicesGrid)
            {
                return;
            }

            // Cancels a reload still in progress before starting a new one. If two events arrive
            // quickly, only the second completes.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();

            try
            {
                // Updates the service cache and returns the fresh device. The token lets a later
                // event abort this wait.
                var composedDevice = await _queryDevicesService.UpdateCacheAndGetComposedDeviceByIdAsync(deviceId, _cancellationTokenSource.Token);

                // Copies the fresh data onto the first row with the same id, then refreshes the
                // view so the change shows.
                composedDevice.CloneTo(View.Devices.Cast<ComposedDevice>().FirstOrDefault(x => x.Id == deviceId));
                View.RefreshGrid();
            }
            catch (System.OperationCanceledException)
            {
            }
        }

        #endregion
    }
}
