using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.Extensions
{
    ///<summary>
    /// Node extensions.
    ///</summary>
    public static class NodeExtensions
    {
        ///<summary>
        /// Determines wether the node contains a permission function for the user.
        ///</summary>
        ///<param name="node">Node.</param>
        ///<param name="permission">Permission to evaluate.</param>
        ///<returns><c>true</c> if <paramref name="node"/> contains permission; otherwise <c>false</c>.</returns>
        public static bool HasPermission(this Node node, NodePermissionFunction permission)
        {
            // Both the node and its permission list may be null; either case means no permission
            // and returns false.
            return node != null && node.NodePermissionsForCurrentUser != null &&
                   node.NodePermissionsForCurrentUser.Contains(permission);
        }
    }
}
