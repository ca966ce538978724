using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.Extensions
{
    /// <summary>
    /// Manufacturer extensions.
    /// </summary>
    public static class ManufacturerExtensions
    {
        /// <summary>
        /// Returns whether the manufacturer contains a permission function for the user.
        /// </summary>
        /// <param name="manufacturer">Manufacturer</param>
        /// <param name="permission">Permission to check.</param>
        /// <returns><c>true</c> if <paramref name="manufacturer"/> contains permission; otherwise <c>false</c>.</returns>
        public static bool HasPermission(this Manufacturer manufacturer, ManufacturerPermissionFunction permission)
        {
            // A null manufacturer yields false. ManufacturerPermissionsForCurrentUser is not
            // null-checked, so an unset list throws here rather than returning false.
            return manufacturer != null && manufacturer.ManufacturerPermissionsForCurrentUser.Contains(permission);
        }
    }
}
