/*
 * Hosts the node structure tree and its tabbed detail area. On load it subscribes to tree node
 * changes. When a NodesViewParameter is given, it publishes the current OEM id, navigates to a
 * preselected node and switches the detail view. For three known detail view names it also opens
 * the matching tab and publishes a navigation event for the preselected list item. The stored tree
 * width is applied in every case. Each non-null tree change stores the node, pushes it to the
 * view, and sets the tabs from the node's type and permissions. It is re-published as
 * NodeChangedEvent only when the shown tab did not change.
 */
using System;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Navigation;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;

namespace Lanvolia.WcfClient.Presenter.Nodes
{
  public class NodesPresenter : SessionPresenter<INodesView>, INodesPresenter
  {
    private readonly IApplicationContextProvider _applicationContextProvider;
    /// <summary>
    /// Written only by NodeChanged, which ignores null nodes.
    /// </summary>
    private Node _currentNode;

    public NodesPresenter(IShowMessage showMessage, IApplicationContextProvider applicationContextProvider) : base(applicationContextProvider, showMessage)
    {
      _applicationContextProvider = applicationContextProvider;
    }

    public void ChangeDetailView(string viewName)
    {
      View.ChangeDetailView(viewName);
    }

    public void StoreStructureTreeWidthToUserSettings(int width)
    {
      // Only assigns the value in the user's custom config; OnViewLoaded reads it back from there
      // to size the tree.
      _applicationContextProvider.User.ConfigData.Custom.StructureTreeWidth = width;
    }

    public override void OnViewLoaded()
    {
      RegisterEvents();

      var parameter = Parameter as NodesViewParameter;

      if (parameter != null)
      {
        // Published before any navigation or tab loading below, and only when a parameter is
        // present.
        SessionEventAggregator.GetEvent<OemIdChangedEvent>()?.Publish(CurrentOemId);

        if (parameter.PreselectedNodeId.HasValue)
        {
          View.NavigateToNodeById(parameter.PreselectedNodeId.Value);
        }

        ChangeDetailView(parameter.DetailViewName);

        // Each branch loads its tab before publishing the navigation event for it. Any other
        // detail view name leaves the preselected item unused.
        if (parameter.PreselectedItemInList.HasValue)
        {
          if (parameter.DetailViewName == "NodePartsLists")
          {
            View.LoadPartsListsTab();

            SessionEventAggregator.GetEvent<NavigateToPartslistEvent>()?.Publish(parameter.PreselectedItemInList.Value);
          }
          else if (parameter.DetailViewName == "NodeDataView")
          {
            View.LoadApprovedDevicesTab();

            SessionEventAggregator.GetEvent<NavigateToApprovedDeviceEvent>()?.Publish(parameter.PreselectedItemInList.Value);
          }
          else if (parameter.DetailViewName == "NodeLinkedMfls")
          {
            View.LoadLinkedMflsTab();

            SessionEventAggregator.GetEvent<NavigateToLinkedMflEvent>()?.Publish(parameter.PreselectedItemInList.Value);
          }
        }
      }

      // Applied whether or not a parameter was passed.
      View.SetStructureTreeWidth(_applicationContextProvider.User.ConfigData.Custom.StructureTreeWidth);

      base.OnViewLoaded();
    }

    public override void OnViewCleanup()
    {
      UnregisterEvents();

      base.OnViewCleanup();
    }

    private void RegisterEvents()
    {
      SessionEventAggregator.GetEvent<NodeChangedAtTreeEvent>()?.Subscribe(NodeChanged);
    }

    private void UnregisterEvents()
    {
      SessionEventAggregator.GetEvent<NodeChangedAtTreeEvent>()?.Unsubscribe(NodeChanged);
    }

    /// <summary>
    /// Each tab setter gets a permission result as its first argument and a node-type condition as
    /// its second. Example: for a Root, Oem or ManufacturerRoot node, the second argument for the
    /// documents and RTF tabs is false.
    /// </summary>
    private void SetGuiByPermissions()
    {
      var currentNode = View.Node;
      if (currentNode == null)
      {
        // With no node in the view, every listed tab gets false for both arguments.
        View.SetTabNodeRtfs(false, false);
        View.SetTabNodeLinkedMfl(false, false);
        View.SetTabNodeDeviceLinks(false, false);
        View.SetTabNodePartsLists(false, false);
        View.SetTabToken(false, false);
        View.SetTabNodeUserRights(false, false);
        View.SetTabStoredApprovedDevices(false, false);
        View.SetTabNodeDocuments(false, false);
        View.SetTabOemSpecificFields(false, false);

        return;
      }

      NodeType nodeType = currentNode.NodeType;

      // Always true, so the conditions combined with it come down to the node-type checks.
      const bool visibleState = true;
      View.SetTabNodeDocuments(
        currentNode.HasPermission(NodePermissionFunction.UpdateNodeDocuments),
        visibleState &&
        nodeType != NodeType.Root &&
        nodeType != NodeType.Oem &&
        nodeType != NodeType.ManufacturerRoot);

      View.SetTabNodeLinkedMfl(currentNode.HasPermission(NodePermissionFunction.UpdateLinkedMfls), nodeType.IsProjectItem() && !nodeType.IsRootOrOemItem());

      // MFL items need, in addition, the user's global ShowPartsListAlsoAtMflNodeItems permission.
      // Root or OEM items never pass the second condition.
      View.SetTabNodePartsLists(currentNode.HasPermission(NodePermissionFunction.UpdatePartsList), !nodeType.IsRootOrOemItem() && (nodeType.IsProjectItem() || (nodeType.IsMflItem() && _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ShowPartsListAlsoAtMflNodeItems))));

      View.SetTabStoredApprovedDevices(currentNode.HasPermission(NodePermissionFunction.ReadStoredApprovedDevices), nodeType.IsProjectItem() && !nodeType.IsRootOrOemItem());

      View.SetTabNodeRtfs(currentNode.HasPermission(NodePermissionFunction.UpdateRtf), visibleState &&
                                                                              nodeType != NodeType.Root &&
                                                                              nodeType != NodeType.Oem &&
                                                                              nodeType != NodeType.ManufacturerRoot);

      View.SetTabToken(currentNode.HasPermission(NodePermissionFunction.UpdateToken), (nodeType.IsProjectItem() && nodeType != NodeType.ManufacturerRoot) || (nodeType.IsManufacturerItem() && nodeType != NodeType.ManufacturerRoot));

      View.SetTabNodeDeviceLinks(currentNode.HasPermission(NodePermissionFunction.AddNodeDeviceLink), nodeType.IsMflItem() || nodeType.IsPoolItem() || (nodeType.IsManufacturerItem() && nodeType != NodeType.ManufacturerRoot) || (nodeType.IsProjectItem() && nodeType != NodeType.Oem));

      // The second argument is always true; the first holds if any one of the three node
      // permissions is present.
      View.SetTabNodeUserRights(currentNode.HasPermission(NodePermissionFunction.ReadAllUserPermissions) || currentNode.HasPermission(NodePermissionFunction.UpdateOemUserPermissions) || currentNode.HasPermission(NodePermissionFunction.ReadNode), true);

      // This tab and the manufacturer-specific fields tab use the same permission and apply only
      // to nodes of type Oem.
      View.SetTabOemSpecificFields(currentNode.HasPermission(NodePermissionFunction.ReadOemPropertyDefinitions), currentNode.NodeType == NodeType.Oem);

      View.SetTabManufacturerSpecificFields(currentNode.HasPermission(NodePermissionFunction.ReadOemPropertyDefinitions), currentNode.NodeType == NodeType.Oem);
    }

    private void NodeChanged(Node node)
    {
      // A null node leaves the previous node and the view unchanged.
      if (node == null) return;

      // Captured before UpdateView so it can be compared afterwards; if the shown tab differs, no
      // NodeChangedEvent is published here.
      string activeTabBeforeUpdate = View.CurrentShownTabPage;

      _currentNode = node;
      UpdateView();

      bool activeTabWasNotChanged = activeTabBeforeUpdate == View.CurrentShownTabPage;
      if (activeTabWasNotChanged)
      {
        SessionEventAggregator.GetEvent<NodeChangedEvent>()?.Publish(_currentNode);
      }
    }

    private void UpdateView()
    {
      View.Node = _currentNode;
      View.SetApprovedDevicesTabCaptionbyNodeType(_currentNode.NodeType);

      // Reports whether the node has node data.
      View.SetRtfExistInformation(_currentNode != null && _currentNode.HasNodeData);

      // Runs last, after View.Node is set, because SetGuiByPermissions reads the node from the
      // view.
      SetGuiByPermissions();
    }
  }
}
