/*
 * Grants read and update on a node's external mailing list to users holding AdminUserRights.
 * Beyond rejecting a null node, the node's type and its own permissions play no part, and Update
 * simply repeats Read.
 */
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Presenter.PermissionHelper.Nodes
{
  public static class HasPermissionForExternalMailingList
  {
    public static bool Read(IApplicationContextProvider applicationContextProvider, Node node)
    {
      if (node == null)
        return false;
      if (applicationContextProvider.User.HasPermission(GlobalPermissionFunction.AdminUserRights))
        return true;
      return false;
    }

    public static bool Update(IApplicationContextProvider applicationContextProvider, Node node)
    {
      return Read(applicationContextProvider, node);
    }
  }
}
