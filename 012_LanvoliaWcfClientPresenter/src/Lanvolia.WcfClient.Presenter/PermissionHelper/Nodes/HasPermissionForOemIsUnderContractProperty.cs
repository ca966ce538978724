/*
 * Guards the is-under-contract property, which appears only on Oem nodes. Reading requires the
 * global EditManufacturers user permission. Updating also requires the node's own UpdateNode
 * permission, so both the user-wide right and the per-node right must hold.
 */
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Presenter.PermissionHelper.Nodes
{
  public static class HasPermissionForOemIsUnderContractProperty
  {
    public static bool Read(IApplicationContextProvider applicationContextProvider, Node node)
    {
      if (!IsVisible(node))
        return false;
      if (applicationContextProvider.User.HasPermission(GlobalPermissionFunction.EditManufacturers))
        return true;
      return false;
    }

    public static bool Update(IApplicationContextProvider applicationContextProvider, Node node)
    {
      // Checked first so that a null or non-Oem node never reaches node.HasPermission.
      if (!Read(applicationContextProvider, node))
        return false;

      if (node.HasPermission(NodePermissionFunction.UpdateNode))
        return true;

      return false;
    }

    private static bool IsVisible(Node node)
    {
      if (node == null)
        return false;

      return node.NodeType == NodeType.Oem;
    }
  }
}
