/*
 * Answers edit, delete, update and add questions for manufacturers by combining per-manufacturer
 * rights (ManufacturerPermissionFunction) with the current user's global rights
 * (GlobalPermissionFunction). Null handling differs from method to method.
 */
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Extensions
{
    public static class EntityPermissionExtensions
    {
        /// <summary>
        /// Relies only on the manufacturer's own permission, not on any user permission.
        /// </summary>
        public static bool IsAllowedToEditManufacturerRanking(this Manufacturer manufacturer)
        {
            return manufacturer.HasPermission(ManufacturerPermissionFunction.EditManufacturerRanking);
        }

        public static bool IsAllowedToEditManufacturerProprietaryData(this Manufacturer manufacturer)
        {
            return manufacturer != null && manufacturer.HasPermission(ManufacturerPermissionFunction.EditManufacturerProprietaryData);
        }

        /// <summary>
        /// Needs a non-null manufacturer, but the decision rests solely on the user's global
        /// EditManufacturers permission; no manufacturer-level permission is consulted.
        /// </summary>
        public static bool IsAllowedToDeleteManufacturer(this Manufacturer manufacturer, CurrentUser user)
        {
            return manufacturer != null && user.HasPermission(GlobalPermissionFunction.EditManufacturers);
        }

        /// <summary>
        /// A null manufacturer returns false first; otherwise either the global EditManufacturers
        /// right or the manufacturer's own EditManufacturer right suffices, checked in that order.
        /// </summary>
        public static bool IsAllowedToUpdateManufacturer(this Manufacturer manufacturer, CurrentUser user)
        {
            if (manufacturer == null)
            {
                return false;
            }
            return user.HasPermission(GlobalPermissionFunction.EditManufacturers) ||
                   manufacturer.HasPermission(ManufacturerPermissionFunction.EditManufacturer);
        }

        public static bool IsAllowedToAddManufacturer(this CurrentUser user)
        {
            return user.HasPermission(GlobalPermissionFunction.EditManufacturers);
        }
    }
}
