/*
 * Shows the history actions of one structure node, taken from a StructureNodeHistoryParameter.
 * Depending on ShowAllHistoryActions, it loads either the full history or one filtered by device
 * ids and universal approval ids, and attaches the node's permissions in both cases. A node id
 * typed as text can also load another node's raw history into the same view.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Helpers;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;

namespace Lanvolia.WcfClient.Presenter.Nodes
{
    #region StructureNodeHistoryPresenter

    public class StructureNodeHistoryPresenter : SessionPresenter<IStructureNodeHistoryView>, IStructureNodeHistoryPresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly INodeService _nodeService;

        private Node _currentNode;
        private List<int> _filteredDeviceIds;
        private List<int> _filteredUniversalApprovalIds;
        /// <summary>
        /// When true, the device and approval filters are ignored.
        /// </summary>
        private bool _showAllHistoryActions;

        public StructureNodeHistoryPresenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage, INodeService nodeService)
            : base(applicationContextProvider, showMessage)
        {
            _nodeService = nodeService;
            _applicationContextProvider = applicationContextProvider;
        }

        public override void OnViewLoaded()
        {
            var parameter = Parameter as StructureNodeHistoryParameter;
            if (parameter != null)
            {
                _currentNode = parameter.Node;
                View.Node = _currentNode;

                _filteredDeviceIds = parameter.FilteredDeviceIds;
                _filteredUniversalApprovalIds = parameter.FilteredUniversalApprovalIds;
                _showAllHistoryActions = parameter.ShowAllHistoryActions;
            }

            // Without a parameter, _currentNode stays null and UpdateView leaves the history
            // empty.
            UpdateView();

            View.VisibleAdminFunctionGroup(_applicationContextProvider.User.HasPermission(GlobalPermissionFunction.AdminUserRights));

            base.OnViewLoaded();
        }

        /// <summary>
        /// Non-numeric text is ignored. For "42", the history of node 42 replaces the list
        /// unfiltered and without attached permissions, and _currentNode is not changed.
        /// </summary>
        public void LoadHistoryForGivenNodeId(string nodeIdAsText)
        {
            int nodeId;
            if (!int.TryParse(nodeIdAsText, out nodeId))
            {
                return;
            }

            View.History = _nodeService.GetAllHistoryActionsForNode(nodeId);
        }

        /// <summary>
        /// Both branches pass the service result through AttachNodePermissions with the current
        /// node; they differ only in the service query.
        /// </summary>
        private void UpdateView()
        {
            if (_currentNode == null || !_currentNode.Id.HasValue)
            {
                return;
            }

            View.History = _showAllHistoryActions ?
                NodeDeviceLinkHistoryActionEntryWithDeviceHelper
                .AttachNodePermissions(_nodeService.GetAllHistoryActionsForNode(_currentNode.Id.Value), _currentNode)
                .ToList() 
                : 
                NodeDeviceLinkHistoryActionEntryWithDeviceHelper
                .AttachNodePermissions(_nodeService.GetFilteredHistoryActionsForNode(_currentNode.Id.Value, _filteredDeviceIds, _filteredUniversalApprovalIds),_currentNode)
                .ToList();
        }
    }

    #endregion
}
