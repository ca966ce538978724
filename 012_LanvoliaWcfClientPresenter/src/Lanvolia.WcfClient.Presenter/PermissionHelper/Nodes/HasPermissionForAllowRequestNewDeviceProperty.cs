/*
 * The allow-request-new-device property is shown and editable on identical nodes, because Update
 * just repeats Read. These are project items except the Project node, and Oem nodes. Null gives
 * false.
 */
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Extensions;

namespace Lanvolia.WcfClient.Presenter.PermissionHelper.Nodes
{
  public static class HasPermissionForAllowRequestNewDeviceProperty
  {
    public static bool Read(Node node)
    {
      return IsVisible(node);
    }

    public static bool Update(Node node)
    {
      return Read(node);
    }

    private static bool IsVisible(Node node)
    {
      if (node == null)
        return false;

      return (node.NodeType.IsProjectItem() && node.NodeType != NodeType.Project) || node.NodeType == NodeType.Oem;
    }
  }
}
