/*
 * Read needs the node's ReadNode permission, and Update needs that plus UpdateNode. Because Update
 * calls Read first, a null node returns false before any permission lookup.
 */
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Presenter.PermissionHelper.Nodes
{
  public static class HasPermissionForPrimaryData
  {
    public static bool Update(Node node)
    {
      if (Read(node) && node.HasPermission(NodePermissionFunction.UpdateNode))
        return true;

      return false;
    }

    public static bool Read(Node node)
    {
      if (node == null)
        return false;

      if (node.HasPermission(NodePermissionFunction.ReadNode))
        return true;

      return false;
    }
  }
}
