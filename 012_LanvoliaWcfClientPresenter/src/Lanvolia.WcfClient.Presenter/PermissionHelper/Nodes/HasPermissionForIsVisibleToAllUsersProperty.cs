/*
 * Shows the visible-to-all-users property on any node except the Root, and allows editing it
 * except on manufacturer items and the ManufacturerRoot.
 */
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Extensions;

namespace Lanvolia.WcfClient.Presenter.PermissionHelper.Nodes
{
  public static class HasPermissionForIsVisibleToAllUsersProperty
  {
    public static bool IsVisible(Node node)
    {
      return node != null && node.NodeType != NodeType.Root;
    }

    public static bool Read(Node node)
    {
      return IsVisible(node);
    }

    public static bool Update(Node node)
    {
      // Read runs first, so a null node returns false before NodeType is touched.
      return Read(node) && node.NodeType.IsManufacturerItem() == false && node.NodeType != NodeType.ManufacturerRoot;
    }
  }
}
