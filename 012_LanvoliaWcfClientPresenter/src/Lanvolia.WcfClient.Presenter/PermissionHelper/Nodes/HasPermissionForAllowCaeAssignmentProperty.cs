/*
 * Controls the allow-CAE-assignment property on a node. It is shown for project or MFL items that
 * are not root or OEM items, and editable on those except project folders and subsections.
 */
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Extensions;

namespace Lanvolia.WcfClient.Presenter.PermissionHelper.Nodes
{
  public static class HasPermissionForAllowCaeAssignmentProperty
  {
    public static bool Read(Node node)
    {
      return IsVisible(node);
    }

    public static bool Update(Node node)
    {
      // This also covers a null node, since IsVisible rejects it before NodeType is read below.
      if (Read(node) == false)
        return false;

      if (node.NodeType == NodeType.ProjectFolder || node.NodeType == NodeType.ProjectSubSection)
        return false;

      return true;
    }

    private static bool IsVisible(Node node)
    {
      if (node == null)
        return false;

      return (node.NodeType.IsProjectItem() || node.NodeType.IsMflItem()) && node.NodeType.IsRootOrOemItem() == false;
    }
  }
}
