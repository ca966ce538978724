/*
 * Holds the device data linked to an article as stored in the project and derives
 * manufacturer-name and part-number forms from it. It also compares two instances. Properties
 * carrying LanvoliaProperty name a project property id. A static map built once from these
 * attributes decides which properties take part in Differs, depending on whether the project or
 * the parts database is compared and on the add-in configuration. Manufacturer names are cut to 30
 * characters both in the short-name setter and in the fallback getter.
 */
using System;
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfClient.Plugins.Eplan2.Data.Properties;
using System.Linq;
using System.Reflection;
using Lanvolia.WcfClient.Plugins.Common;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Data
{
    public class LanvoliaDevice
    {
        [LanvoliaProperty("Lanvolia.DeviceId", true, true)]
        public int DeviceId { get; set; }

        public int DeviceManufacturerId { get; set; }

        public string ShortDeviceManufacturerName { get; set; }

        [LanvoliaProperty("Lanvolia.ManufacturerName", true, true)]
        public string DeviceManufacturerName { get; set; }

        [LanvoliaProperty("Lanvolia.OrderNumber", true, true)]
        public string DeviceArticleNumber { get; set; }

        [LanvoliaProperty("Lanvolia.ArticleType", true, true)]
        public string DeviceArticleType { get; set; }

        [LanvoliaProperty("Lanvolia.Height", true, true)]
        public string Height { get; set; }

        [LanvoliaProperty("Lanvolia.Width", true, true)]
        public string Width { get; set; }

        [LanvoliaProperty("Lanvolia.Depth", true, true)]
        public string Depth { get; set; }

        [LanvoliaProperty("Lanvolia.TD1", true, true)]
        public string TechnicalData { get; set; }

        [LanvoliaProperty("Lanvolia.Denomination", true, true)]
        public string Denomination { get; set; }

        [LanvoliaProperty("Lanvolia.Standard", true, true)]
        public string Standard { get; set; }

        [LanvoliaProperty("Lanvolia.ReplacementOrWearingPart", true, true)]
        public string ReplacementOrWearingPart { get; set; }

        [LanvoliaProperty("Lanvolia.PartNumberOfSupplier", true, true)]
        public string PartNumberOfSupplier { get; set; }

        [LanvoliaProperty("Lanvolia.UnitOfQuantity", true, true)]
        public string UnitOfQuantity { get; set; }

        [LanvoliaProperty("Lanvolia.UnitOfQuantityValue", true, true)]
        public string UnitOfQuantityValue { get; set; }

        [LanvoliaProperty("Lanvolia.DeviceClassification", true, true)]
        public string DeviceClassification { get; set; }

        [LanvoliaProperty("Lanvolia.IdentNumberPartsList", true, true)]
        public string IdentNumberPartsList { get; set; }

        [LanvoliaProperty("Lanvolia.Position", true, true)]
        public string Position { get; set; }

        [LanvoliaProperty("Lanvolia.Description", false, true)]
        public MLString Description { get; set; }

        public DeviceStatusEnum Status { get; set; }

        public string IdentNumber { get; set; }

        public bool IsApproved { get; set; }

        public List<DeviceDocumentDto> Documents { get; set; }

        public string AddinVersion { get; set; }

        /// <summary>
        /// Maximum length of a manufacturer name used as short name or as fallback name.
        /// </summary>
        const int LengthLimitForManufacturerShortName = 30;

        /// <summary>
        /// Prefers the short name, replaced by an alternative from the map when its lowercase form
        /// is a key, so map keys must be lowercase to match. Without a short name it returns the
        /// full name, cut to its first 30 characters when longer, or empty when null.
        /// </summary>
        public string GetManufacturerName(Dictionary<string, string> alternativeManufacturerNames = null)
        {
            if (this.ShortDeviceManufacturerName.IsNotEmpty())
            {
                var deviceName = this.ShortDeviceManufacturerName.ToLowerInvariant();

                if (alternativeManufacturerNames != null && alternativeManufacturerNames.ContainsKey(deviceName))
                {
                    return alternativeManufacturerNames[deviceName];
                }

                return this.ShortDeviceManufacturerName;
            }

            if (this.DeviceManufacturerName.IsNotEmpty() && DeviceManufacturerName.Length > LengthLimitForManufacturerShortName)
            {
                return this.DeviceManufacturerName.Substring(0, LengthLimitForManufacturerShortName);
            }
            
            return this.DeviceManufacturerName ?? string.Empty;
        }

        /// <summary>
        /// The map must not be null. The short name comes from the map by manufacturer id, or falls
        /// back to the full name. It is then cut to 30 characters, so a 40-character full name
        /// keeps its first 30.
        /// </summary>
        public void SetShortManufacturerName(Dictionary<int, string> manufacturersShortNames)
        {
            this.ShortDeviceManufacturerName = manufacturersShortNames.ContainsKey(DeviceManufacturerId)
                ? manufacturersShortNames[DeviceManufacturerId]
                : DeviceManufacturerName;
            if (this.ShortDeviceManufacturerName.IsNotEmpty() && ShortDeviceManufacturerName.Length > LengthLimitForManufacturerShortName)
            {
                this.ShortDeviceManufacturerName = this.ShortDeviceManufacturerName.Substring(0, LengthLimitForManufacturerShortName);
            }
        }

        /// <summary>
        /// Short name "ABC" and article number "123" give "ABC.123"; if either is empty, device id
        /// 42 gives "LANVOLIA.42".
        /// </summary>
        public string GetPartNumber()
        {
            if (this.ShortDeviceManufacturerName.IsNotEmpty() && this.DeviceArticleNumber.IsNotEmpty())
            {
                return $"{this.ShortDeviceManufacturerName}.{this.DeviceArticleNumber}";
            }
            else
            {
                return $"LANVOLIA.{this.DeviceId}";
            }
        }

        public string GetDescription()
        {
            return this.Description?.DefaultText;
        }

        #region compare

        /// <summary>
        /// Maps each property name to its single LanvoliaProperty attribute. Properties without the
        /// attribute never take part in comparison.
        /// </summary>
        private static readonly Dictionary<string, LanvoliaPropertyAttribute> PropertiesMap;

        static LanvoliaDevice()
        {
            PropertiesMap = typeof(LanvoliaDevice)
                .GetProperties()
                .Where(x => x.IsDefined(typeof(LanvoliaPropertyAttribute), false))
                .ToDictionary(x => x.Name, x => x.GetCustomAttributes(typeof(LanvoliaPropertyAttribute), false).Cast<LanvoliaPropertyAttribute>().Single());
        }

        /// <summary>
        /// A missing other, or one with device id 0, always counts as different. Otherwise each
        /// comparable property is checked with the per-property Differs overload, and any
        /// difference makes the result true.
        /// </summary>
        public bool Differs(LanvoliaDevice other, bool inProject = true)
        {
            if (other == null || other.DeviceId == 0) return true;

            return this.GetType().GetProperties().Where(x => IsComparableProperty(x.Name, inProject)).ToList().Any(x => this.Differs(other, x.Name));
        }

        private bool IsComparableProperty(string propertyName, bool inProject)
        {
            if (!PropertiesMap.ContainsKey(propertyName))
                return false;

            var attr = PropertiesMap[propertyName];

            // A property is compared when its attribute's flag for the chosen side (project or
            // parts database) is set and the configuration reports its property id as writable.
            return (inProject && attr.InProject || !inProject && attr.InPartsDatabase) && AddinConfiguration.HasWritablePropertyId(attr.PropertyId);
        }

        #endregion compare
    }
}
