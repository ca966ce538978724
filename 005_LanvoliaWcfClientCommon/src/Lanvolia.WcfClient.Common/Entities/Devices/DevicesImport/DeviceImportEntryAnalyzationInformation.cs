/*
 * Outcome of validating one import row: validation flags, the chosen import action, fields to
 * update and fields whose text could not be converted. HasError and HasWarning reduce these flags
 * to two verdicts.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.Devices.DevicesImport
{
    public class DeviceImportEntryAnalyzationInformation
    {
        public bool DeviceDoesNotExist { get; set; }

        public DeviceImportAction DeviceImportAction { get; set; }

        public DeviceImportEntry DeviceImportEntry { get; set; }

        public ICollection<FieldToUpdate> FieldsToUpdate { get; set; }

        public ICollection<string> FieldsWithUncastableData { get; set; }

        public bool HasArticleNumber { get; set; }

        public bool HasSufficientDevicePermissions { get; set; }

        public bool HasSufficientDevicePropertiesPermissions { get; set; }

        public bool HasSufficientDeviceStatusPermissions { get; set; }

        public bool HasSufficientMaintenancePermissions { get; set; }

        public bool HasUniqueManufacturerAndArticleNumberCompositionInDeviceImportEntries { get; set; }

        public bool HasUniqueManufacturerAndArticleNumberCompositionInSystem { get; set; }

        public bool HasDescription { get; set; }

        public bool IsDeviceClassValid { get; set; }

        public bool IsDeviceTypeValid { get; set; }

        public bool IsManufacturerValid { get; set; }

        public bool IsLanvoliaIdAndManufacturerAndArticleNumberCompositionValid { get; set; }

        #region Public Methods and Operators

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the composition-validity check counts only for
        /// Update, and the system-uniqueness and existence checks count only for Add. For example,
        /// an Update row that is not unique in the system is not an error through that clause.
        /// Short-circuiting means FieldsWithUncastableData is read only when every earlier clause
        /// is false, and it must be non-null then or the Count read throws.
        /// </summary>
        public bool HasError()
        {
            return !this.IsLanvoliaIdAndManufacturerAndArticleNumberCompositionValid
                   && this.DeviceImportAction == DeviceImportAction.Update
                   || !this.HasUniqueManufacturerAndArticleNumberCompositionInSystem
                   && this.DeviceImportAction == DeviceImportAction.Add
                   || !this.HasUniqueManufacturerAndArticleNumberCompositionInDeviceImportEntries
                   || !this.DeviceDoesNotExist && this.DeviceImportAction == DeviceImportAction.Add
                   || !this.IsManufacturerValid || !this.HasArticleNumber || !this.HasSufficientDevicePermissions
                   || !this.HasUniqueManufacturerAndArticleNumberCompositionInDeviceImportEntries
                   || this.FieldsWithUncastableData.Count > 0;
        }

        /// <summary>
        /// Any invalid device type or class, or missing maintenance or device-status permission,
        /// yields a warning regardless of the import action.
        /// </summary>
        public bool HasWarning()
        {
            return !this.IsDeviceTypeValid || !this.IsDeviceClassValid || !this.HasSufficientMaintenancePermissions
                   || !this.HasSufficientDeviceStatusPermissions;
        }

        #endregion
    }
}
