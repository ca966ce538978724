using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.Extensions
{
    ///<summary>
    /// Current user extensions.
    ///</summary>
    public static class CurrentUserExtensions
    {
        ///<summary>
        /// Determines wether the current user has a global permission function.
        ///</summary>
        ///<param name="currentUser">Currently logged on user.</param>
        ///<param name="permission">Permission to evaluate.</param>
        ///<returns><c>true</c> if <paramref name="currentUser"/> contains permission; otherwise <c>false</c>.</returns>
        public static bool HasPermission(this CurrentUser currentUser, GlobalPermissionFunction permission)
        {
            // A null user yields false instead of throwing. GlobalPermissionFunctions itself is
            // not null-checked, unlike the node variant, so the user must carry a list.
            return currentUser != null && currentUser.GlobalPermissionFunctions.Contains(permission);
        }
    }
}
