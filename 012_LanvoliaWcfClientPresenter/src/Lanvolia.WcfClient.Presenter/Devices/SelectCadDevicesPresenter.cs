/*
 * Presenter behind a shell for picking CAD devices. It fills the view's device list from a node,
 * from all devices, from a manufacturer, from Lanvolia IDs or from a free-text search. It hands
 * the chosen devices on through the selection parameter, session events, the clipboard or drag and
 * drop. OnViewLoaded reads a SelectCadDevicesParameter and loads the starting list: the devices of
 * a node, all devices, or none. It also records the ids of that list, which DeviceIsApproved
 * checks later. Application-wide events subscribed there let other code ping the shell, bring it
 * to the front, switch its node or switch its replace mode, and OnViewCleanup removes those
 * subscriptions again.
 */
namespace Lanvolia.WcfClient.Presenter.Devices
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Business.Interfaces;
    using Common;
    using Lanvolia.WcfClient.Common.Entities.Clipboard;
    using Lanvolia.WcfClient.Common.Entities.Devices;
    using Lanvolia.WcfClient.Common.Entities.Nodes;
    using Lanvolia.WcfClient.Common.Enums;
    using Lanvolia.WcfClient.Common.Events;
    using Lanvolia.WcfClient.Common.Events.CadDevices;
    using Lanvolia.WcfClient.Common.Events.Devices;
    using Lanvolia.WcfClient.Common.Events.Nodes;
    using Lanvolia.WcfClient.Common.Extensions;
    using Lanvolia.WcfClient.Common.Interfaces;
    using Lanvolia.WcfClient.Common.Parameters;
    using Lanvolia.WcfClient.Common.Parameters.Devices;
    using Lanvolia.WcfClient.Common.UI;
    using Interfaces.Devices;
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Two event buses are used: the injected _eventAggregator carries the shell-level messages,
    /// and the base class's SessionEventAggregator carries selection results and node picks.
    /// </summary>
    public class SelectCadDevicesPresenter : SessionPresenter<ISelectCadDevicesView>, ISelectCadDevicesPresenter
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IQueryDevicesService _queryDevicesService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IManufacturerService _manufacturerService;
        private readonly IDragDrop _dragDrop;
        private readonly INodeService _nodeService;
        private readonly IClipboard _clipboard;

        /// <summary>
        /// Devices hidden from the manufacturer and all-devices searches only; node, Lanvolia-ID
        /// and free-text results are not filtered. It stays empty, so nothing is hidden, until a
        /// parameter supplies NotShownDevices.
        /// </summary>
        private IList<Device> _devicesToRemoveFromList = new List<Device>();
        /// <summary>
        /// Starting node from the parameter or from NodeIdChanged; it stays null when no node id is
        /// given or no returned node matches it, and RestoreOriginalNode then does nothing.
        /// </summary>
        private Node _originalNode;
        /// <summary>
        /// Null until OnViewLoaded runs with a parameter; DeviceIsApproved answers false while it
        /// is null.
        /// </summary>
        private List<ComposedDevice> _originalDevices;
        /// <summary>
        /// Ids of _originalDevices, with devices lacking an id left out; recomputed whenever
        /// _originalDevices is reloaded.
        /// </summary>
        private List<int> _originalDeviceIds = new List<int>();
        /// <summary>
        /// Set only by NodeSelected, and never cleared, so it keeps winning over _originalNode as
        /// the preselection in SelectMflOrProject.
        /// </summary>
        private Node _selectedNode;

        public SelectCadDevicesPresenter(IEventAggregator eventAggregator,
                                         IQueryDevicesService queryDevicesService,
                                         IApplicationContextProvider applicationContextProvider,
                                         IManufacturerService manufacturerService,
                                         IDragDrop dragDrop,
                                         INodeService nodeService,
                                         IShowMessage showMessage,
                                         IClipboard clipboard)
            : base(applicationContextProvider, showMessage)
        {
            _eventAggregator = eventAggregator;
            _queryDevicesService = queryDevicesService;
            _applicationContextProvider = applicationContextProvider;
            _manufacturerService = manufacturerService;
            _dragDrop = dragDrop;
            _nodeService = nodeService;
            _clipboard = clipboard;
        }

        /// <summary>
        /// With no manufacturer chosen, or one without an id, the device list stays as it was, but
        /// the filter is still reset.
        /// </summary>
        public void SearchDevices()
        {
            LoadDevicesForManufacturer();
            View.UpdateDevicesFilterToShowAllFoundDevices();
        }

        public void SearchByLanvoliaId()
        {
            // The result passes through WithKindOfDevice like every other list given to the view,
            // but it is not filtered by _devicesToRemoveFromList.
            View.Devices = _queryDevicesService.SearchForDevicesLanvoliaIDs(_applicationContextProvider.User.ConfigData.Custom.DataLanguage, View.LanvoliaIds).WithKindOfDevice();
            View.UpdateDevicesFilterToShowAllFoundDevices();
        }

        public void ShowAllDevices()
        {
            LoadAllDevices();
        }

        public void FreeTextSearch(string text, List<DeviceColumn> deviceColumns)
        {
            // Every chosen column maps to the same text, e.g. columns Name and Type with "relay"
            // become {Name: "relay", Type: "relay"}; ToDictionary throws if a column appears
            // twice.
            View.Devices = _queryDevicesService.SearchForDevices(_applicationContextProvider.User.ConfigData.Custom.DataLanguage,
                                                                 deviceColumns
                                                                    .ToDictionary(x => x,
                                                                                  x => text)).WithKindOfDevice();
            View.UpdateDevicesFilterToShowAllFoundDevices();
        }

        public void SelectMflOrProject()
        {
            // The last node picked in the node shell is preselected before the starting node.
            var selected = _selectedNode ?? _originalNode;

            // The handler is attached only around Publish, so NodeSelected sees a pick only if the
            // node shell publishes NodeSelectedEvent before Publish returns; anything published
            // after the Unsubscribe below is not received.
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(NodeSelected);

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                                                                  {
                                                                      SessionId = View.CurrentSessionId,
                                                                      ShellName = ShellCreatorNames.SelectNodeShell,
                                                                      Parameter = new SelectNodeParameter
                                                                                  {
                                                                                      CallingForm = View.ParentFormOrSelf,
                                                                                      Caption = "LID_SelectNodeShell_ChooseMflOrProject",
                                                                                      PreselectedNodeId = selected == null ? null : selected.Id,
                                                                                      Nodes = _nodeService.GetNodesForCae(CurrentOemId.GetValueOrDefault())
                                                                                  }
                                                                  });
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(NodeSelected);
        }

        public void RestoreOriginalNode()
        {
            // _originalDevices is assigned in every path that sets _originalNode, so this single
            // null check covers both.
            if (_originalNode == null)
            {
                return;
            }

            // Only the list and the current name go back; _selectedNode is kept, so the node shell
            // still opens on the last pick.
            View.Devices = _originalDevices.WithKindOfDevice();
            View.CurrentElementName = _originalNode.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
            View.CurrentElementNamePath = _originalNode.NodeNamePath[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
        }

        public void ApplySelectedDevices()
        {
            // Unlike OkButtonClicked, this writes the selection into the caller's parameter and
            // publishes it while the shell stays open.
            var parameter = Parameter as SelectDeviceParameter;
            if (parameter != null)
            {
                parameter.SelectedDevices = View.SelectedDevices;
            }
            SendDevicesSelectedEventIfAnyDevicesAreSelected();
        }

        public void StartDragDropAction()
        {
            // The drag payload is the same DevicesClipboard that CopySelectedDevices uses, and the
            // drop target is told it may not move the devices.
            _dragDrop.IsAllowedToMove = false;
            _dragDrop.Drag(GetDevicesForClipboard(), null);
        }

        public void CopySelectedDevices()
        {
            var devices = GetDevicesForClipboard();
            if (devices != null)
            {
                _clipboard.Copy(devices);
            }
        }

        public bool DeviceIsApproved(ComposedDevice device)
        {
            // True only for a device whose id was in the starting list, e.g. with original ids [4,
            // 7], device 7 gives true and device 9 false; devices without an id are never
            // approved.
            return device != null && device.Id.HasValue && _originalDevices != null &&
                   (_originalDeviceIds.Contains(device.Id.Value));
        }

        public void OkButtonClicked()
        {
            // The order is: write the parameter, publish DevicesSelectedEvent if anything is
            // selected, publish the closed event, then close the view.
            var parameter = Parameter as SelectDeviceParameter;
            if (parameter != null)
            {
                parameter.SelectedDevices = View.SelectedDevices;
            }
            SendDevicesSelectedEventIfAnyDevicesAreSelected();
            SessionEventAggregator.GetEvent<SelectCadDevicesShellClosedEvent>()
                                  .Publish(View.SelectedDevices);
            View.CloseShell();
        }

        public void CancelButtonClicked()
        {
            // Cancel publishes the current selection as the closed payload too, but it neither
            // writes the parameter nor publishes DevicesSelectedEvent, so listeners cannot take
            // that payload as confirmed.
            SessionEventAggregator.GetEvent<SelectCadDevicesShellClosedEvent>()
                                  .Publish(View.SelectedDevices);
            View.CloseShell();
        }

        public void SelectedDeviceChanged()
        {
            // OK is enabled only for a non-empty selection with no Undefined status, e.g. two
            // selected devices where one is Undefined leaves it disabled.
            View.OkButtonsEnabled = View.SelectedDevices != null && View.SelectedDevices.Count > 0 && View.SelectedDevices.All(d => d.DeviceStatus != DeviceStatus.Undefined);
            // Copy depends on the single SelectedDevice, not on the selection list.
            View.SetCopyDevicesButton(View.SelectedDevice != null);
        }

        public override void OnViewLoaded()
        {
            // Each subscription here has a matching Unsubscribe in OnViewCleanup; adding an event
            // means updating both places.
            _eventAggregator.GetEvent<RequestPingFromSelectCadDevicesShellEvent>()
                           .Subscribe(PingRequestReceived);

            _eventAggregator.GetEvent<BringSelectCadDevicesShellToFrontEvent>()
                            .Subscribe(BringToFrontRequested);
            _eventAggregator.GetEvent<NodeIdChangedInSelectCadDeviceShell>()
                            .Subscribe(NodeIdChanged);

            _eventAggregator.GetEvent<SelectCadShellSwitchedToReplaceDeviceModeEvent>()
                            .Subscribe(SwitchToReplaceMode);

            var parameter = Parameter as SelectCadDevicesParameter;
            View.Parameter = parameter;

            // Runs before any devices are loaded, so the buttons start in the state that matches
            // the view's initial selection.
            SelectedDeviceChanged();

            if (parameter != null)
            {
                if (parameter.NotShownDevices != null)
                {
                    // A null NotShownDevices keeps the previous filter list rather than clearing
                    // it.
                    _devicesToRemoveFromList = parameter.NotShownDevices;
                }
                if (parameter.NodeId.HasValue)
                {
                    List<Node> nodes;
                    // GetDevicesForNode also returns nodes through its out argument; the one whose
                    // id equals NodeId becomes the starting node, and SingleOrDefault throws if
                    // two nodes share that id.
                    _originalDevices = _queryDevicesService.GetDevicesForNode(parameter.NodeId.Value, out nodes);

                    if (nodes != null && nodes.Count > 0)
                    {
                        _originalNode = nodes.SingleOrDefault(d => d.Id.HasValue && d.Id.Value == parameter.NodeId.Value);

                        if (_originalNode != null)
                        {
                            if (_originalNode.Id.HasValue)
                            {
                                View.OrignialElementName = _originalNode.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                                View.OriginalElementNamePath = _originalNode.NodeNamePath[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                                View.CurrentElementName = _originalNode.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                                View.CurrentElementNamePath = _originalNode.NodeNamePath[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                            }
                        }
                    }
                }
                else
                {
                    // Without a node id there is no starting node; ShowAllDevices chooses between
                    // the full list and an empty one.
                    if (parameter.ShowAllDevices)
                    {
                        _originalDevices = _queryDevicesService.GetAllDevices();
                    }
                    else
                    {
                        _originalDevices = new List<ComposedDevice>();
                    }
                }

                // GetValueOrDefault never hits a missing id here, because the Where has already
                // dropped devices without one.
                _originalDeviceIds = _originalDevices.Where(d => d.Id.HasValue).Select(d => d.Id.GetValueOrDefault()).ToList();
                View.Devices = _originalDevices.WithKindOfDevice();
                View.ShellSelectionMode = parameter.GridSelectionMode;

                // An empty or null preselection leaves the view's own default selection untouched.
                if (parameter.SelectedDevices != null && parameter.SelectedDevices.Count > 0)
                {
                    View.SelectedDevices = parameter.SelectedDevices;
                }

                View.SetButtonCaptions(parameter.Mode);
            }

            // Manufacturers load even without a parameter, so the manufacturer search works in
            // every mode.
            LoadManufacturers();

            base.OnViewLoaded();
        }

        public override void OnViewCleanup()
        {
            // These remove the same handler instances added in OnViewLoaded, so the ping, front,
            // node and replace-mode events stop reaching this presenter.
            _eventAggregator.GetEvent<RequestPingFromSelectCadDevicesShellEvent>()
                            .Unsubscribe(PingRequestReceived);
            _eventAggregator.GetEvent<BringSelectCadDevicesShellToFrontEvent>()
                            .Unsubscribe(BringToFrontRequested);
            _eventAggregator.GetEvent<NodeIdChangedInSelectCadDeviceShell>()
                            .Unsubscribe(NodeIdChanged);
            _eventAggregator.GetEvent<SelectCadShellSwitchedToReplaceDeviceModeEvent>()
                            .Unsubscribe(SwitchToReplaceMode);

            // The closed event is published here as well, so listeners also learn of the close
            // when the shell closes without OK or Cancel.
            SessionEventAggregator.GetEvent<SelectCadDevicesShellClosedEvent>()
                                  .Publish(View.SelectedDevices);
        }

        private void SendDevicesSelectedEventIfAnyDevicesAreSelected()
        {
            List<ComposedDevice> devices = View.SelectedDevices;
            // An empty selection publishes nothing, so ApplySelectedDevices then only writes the
            // parameter.
            if (devices.Any())
            {
                SessionEventAggregator.GetEvent<DevicesSelectedEvent>().Publish(devices);
            }
        }

        private DevicesClipboard GetDevicesForClipboard()
        {
            // Null means there is nothing to copy; CopySelectedDevices checks for it before
            // touching the clipboard.
            if (View.SelectedDevices == null || View.SelectedDevices.Count <= 0)
            {
                return null;
            }

            var devicesClipboard = new DevicesClipboard
                                   {
                                       ComposedDevices = View.SelectedDevices
                                   };

            return devicesClipboard;
        }

        private void SwitchToReplaceMode(bool isReplaceMode)
        {
            // true maps to ReplaceDevices and false to AddDevices.
            View.SetButtonCaptions(isReplaceMode ? SelectCadDevicesShellMode.ReplaceDevices : SelectCadDevicesShellMode.AddDevices);
        }

        private void NodeIdChanged(int? nodeId)
        {
            var selectParameter = Parameter as SelectCadDevicesParameter;

            // Runs even when there is no parameter, so the button states follow the new node in
            // every case.
            SelectedDeviceChanged();

            if (selectParameter == null)
            {
                return;
            }
            if (selectParameter.NotShownDevices != null)
            {
                _devicesToRemoveFromList = selectParameter.NotShownDevices;
            }

            List<Node> nodes = null;
            // With a null id, _originalDevices and its ids stay unchanged and nodes stays null, so
            // only the list below is assigned again.
            if (nodeId.HasValue)
            {
                _originalDevices = _queryDevicesService.GetDevicesForNode(nodeId.Value, out nodes);
                _originalDeviceIds = _originalDevices.Where(d => d.Id.HasValue).Select(d => d.Id.GetValueOrDefault()).ToList();
            }

            if (nodes != null && nodes.Count > 0)
            {
                // nodeId.Value cannot fail here, because nodes is non-null only when nodeId had a
                // value.
                _originalNode = nodes.SingleOrDefault(d => d.Id.HasValue && d.Id.Value == nodeId.Value);

                if (_originalNode != null)
                {
                    if (_originalNode.Id.HasValue)
                    {
                        View.OrignialElementName = _originalNode.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                        View.OriginalElementNamePath = _originalNode.NodeNamePath[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                        View.CurrentElementName = _originalNode.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                        View.CurrentElementNamePath = _originalNode.NodeNamePath[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                    }
                }
            }
            View.Devices = _originalDevices.WithKindOfDevice();
        }

        private void BringToFrontRequested(bool obj)
        {
            View.BringToFront();
        }

        /// <summary>
        /// The bool payload is ignored; every request is answered with a ping of its own.
        /// </summary>
        private void PingRequestReceived(bool idoNothingButPrismRequiresMe)
        {
            _eventAggregator.GetEvent<PingSentFromSelectCadDevicesShellEvent>()
                           .Publish(true);
        }

        private void LoadManufacturers()
        {
            View.SetManufacturers(_manufacturerService.GetAllManufacturersFromCache());
        }

        private void NodeSelected(Node node)
        {
            // Null nodes and nodes without an id are ignored, and the current view stays as it is.
            if (node == null || !node.Id.HasValue)
            {
                return;
            }
            // Only the current element changes, while the original name, _originalDevices and
            // _originalDeviceIds stay, so RestoreOriginalNode can return and DeviceIsApproved
            // still refers to the starting list.
            _selectedNode = node;
            List<Node> nodes;
            View.Devices = _queryDevicesService.GetDevicesForNode(node.Id.Value, out nodes).WithKindOfDevice();
            View.CurrentElementName = node.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
            View.CurrentElementNamePath = node.NodeNamePath[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
        }

        private void FilterDevices(ICollection<ComposedDevice> devices)
        {
            // Matches are collected first and removed afterwards, because removing inside the
            // foreach would break the enumeration; e.g. ids 1, 2, 3 with a removal list holding 2
            // leave 1 and 3.
            var devicesToRemove = new List<ComposedDevice>();
            foreach (ComposedDevice device in devices)
            {
                foreach (Device devRem in _devicesToRemoveFromList)
                {
                    if (device.Id == devRem.Id)
                    {
                        // A device matched by two removal entries is added twice; the second
                        // Remove then finds nothing and has no effect.
                        devicesToRemove.Add(device);
                    }
                }
            }
            foreach (ComposedDevice dev in devicesToRemove)
            {
                devices.Remove(dev);
            }
        }

        private void LoadDevicesForManufacturer()
        {
            if (View.SelectedManufacturer == null || !View.SelectedManufacturer.Id.HasValue)
            {
                return;
            }

            // The copy lets FilterDevices remove entries without changing the collection returned
            // by the service.
            var composedDevices = new List<ComposedDevice>(_queryDevicesService.GetDevicesByManufacturerId(View.SelectedManufacturer.Id.Value));
            FilterDevices(composedDevices);
            View.Devices = composedDevices.WithKindOfDevice();
        }

        private void LoadAllDevices()
        {
            // Same copy-then-filter order as the manufacturer search, so hidden devices never
            // reach the view.
            var composedDevices = new List<ComposedDevice>(_queryDevicesService.GetAllDevices());
            FilterDevices(composedDevices);
            View.Devices = composedDevices.WithKindOfDevice();
        }
    }
}
