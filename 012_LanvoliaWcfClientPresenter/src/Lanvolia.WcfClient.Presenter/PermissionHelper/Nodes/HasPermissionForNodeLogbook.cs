/*
 * Decides whether a node's logbook may be created or updated, based only on the node-level
 * CreateNodeLogBook permission rather than any global user right.
 */
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Presenter.PermissionHelper.Nodes
{
  public static class HasPermissionForNodeLogbook
  {
    public static bool CreateAndUpdate(Node node)
    {
      if (node.HasPermission(NodePermissionFunction.CreateNodeLogBook))
        return true;
      return false;
    }
  }
}
