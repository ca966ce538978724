/*
 * Shows the nodes linked to one device and the rich-text data of the node the user selects. On
 * view load the presenter subscribes to DeviceChangedEvent and loads the device passed in the
 * parameter. LoadByDevice fetches the device's nodes from the device service and caches only those
 * the user may see. RequeryNodeList then narrows that cache for the view. LoadByDevice must run
 * before RequeryNodeList, because RequeryNodeList reads the cache that LoadByDevice builds. The
 * subscription made in OnViewLoaded is removed in OnViewCleanup, so device changes stop reaching
 * the presenter once its view is cleaned up.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Microsoft.Practices.Prism.Modularity;

namespace Lanvolia.WcfClient.Presenter.Devices
{
    public class LinkedDataForDevicePresenter : SessionPresenter<ILinkedDataForDeviceView>, ILinkedDataForDevicePresenter
    {
        private readonly IDeviceService _deviceService;

        public LinkedDataForDevicePresenter(IDeviceService deviceService, IShowMessage showMessage, IApplicationContextProvider applicationContextProvider) : base(applicationContextProvider, showMessage)
        {
            _deviceService = deviceService;
        }

        /// <summary>
        /// Nodes linked to the current device that are visible to all users or carry ReadNode
        /// permission. LoadByDevice replaces this list for each device, and RequeryNodeList filters
        /// it again without calling the service.
        /// </summary>
        private List<Node> _allNodesLinkedByDeviceAndReadNodesPersmissonExists;
        /// <summary>
        /// Kept across device changes, so LoadByDevice reapplies the user's last show-all choice to
        /// the new device's nodes.
        /// </summary>
        private bool _showAllNodes;

        public void SelectedNodeChanged(Node node)
        {
            if (node == null)
            {
                // With no node selected the text is cleared and permissions are reported as
                // granted, so the view does not show a no-permission state for an empty selection.
                View.SetRtf(null);
                View.SetRtfPermissions(true);
                return;
            }

            // Read permission controls both values below: a node without ReadNode gets null text
            // and a false permission flag, even if it has NodeData.
            var permission = node.HasPermission(NodePermissionFunction.ReadNode);

            View.SetRtf(permission ? node.NodeData : null);
            View.SetRtfPermissions(permission);
        }

        public void RequeryNodeList(bool showAllNodes)
        {
            _showAllNodes = showAllNodes;
            var nodeList = new List<Node>();
            foreach (var node in _allNodesLinkedByDeviceAndReadNodesPersmissonExists)
            {
               // For example, with showAllNodes false and three cached nodes of which one has node
               // data, only that one node reaches the view.
               if (_showAllNodes || node.HasNodeData)
               {
                   nodeList.Add(node);
               }
            }
            View.NodeList = nodeList;
        }

        public override void OnViewLoaded()
        {
            RegisterEvents();

            var parameter = Parameter as LinkedDataForDeviceParameter;
            if (parameter != null)
            {
                LoadByDevice(parameter.Device);
            }

            base.OnViewLoaded();
        }

        public override void OnViewCleanup()
        {
            UnregisterEvents();

            base.OnViewCleanup();

        }

        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<DeviceChangedEvent>().Subscribe(LoadByDevice);
        }

        private void UnregisterEvents()
        {
            SessionEventAggregator.GetEvent<DeviceChangedEvent>().Unsubscribe(LoadByDevice);
        }

        private void LoadByDevice(Device device)
        {
            // Resets the text area before loading, so no text from the previous device's selected
            // node remains on screen.
            View.SetGivenDevice(device);
            View.SetRtfPermissions(true);
            View.SetRtf(null);

            // A null device, or one without an Id, yields an empty list and no service call. A
            // missing OEM id is passed as 0 through GetValueOrDefault.
            var devicesLinkedToNodes = device != null && device.Id != null ? _deviceService.GetDeviceNodeRelationsWithData(device.Id.Value, CurrentOemId.GetValueOrDefault()) : new List<Node>();
            _allNodesLinkedByDeviceAndReadNodesPersmissonExists = new List<Node>();
            foreach (var node in devicesLinkedToNodes)
            {
                // A node stays if either condition holds, so nodes visible to all users are kept
                // even without ReadNode permission. SelectedNodeChanged still checks ReadNode
                // before showing their data.
                if (node.IsVisibleToAllUsers || node.HasPermission(NodePermissionFunction.ReadNode))
                {
                    _allNodesLinkedByDeviceAndReadNodesPersmissonExists.Add(node);
                }
            }

            RequeryNodeList(_showAllNodes);
        }
    }
}
