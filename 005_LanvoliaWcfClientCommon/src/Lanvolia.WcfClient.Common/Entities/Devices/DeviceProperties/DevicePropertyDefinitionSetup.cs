/*
 * Process-wide registry of device property definitions keyed by id, plus helpers that convert
 * between ids and column keys of the form "DeviceProperty_<id>". InitDevicePropertyDefinitions
 * must run before anything reads All, which is null until then; DeviceImportEntry's constructor
 * throws in that state. Initialisation also gives every definition a placeholder name for each GUI
 * language that has none.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.Language;

namespace Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties
{
    public class DevicePropertyDefinitionSetup
    {
        private const string DevicePropertyColumnPrefix = "DeviceProperty_";

        #region Public Properties

        /// <summary>
        /// Replaced as a whole by each InitDevicePropertyDefinitions call and shared by all
        /// readers.
        /// </summary>
        public static IDictionary<int, DevicePropertyDefinitionSetup> All { get; private set; }

        public int? Id { get; set; }

        public MultilanguageString PropertyName { get; set; }

        #endregion

        #region Public Methods and Operators

        public static string CreateDevicePropertyColumnKey(int? id)
        {
            // A null id becomes 0, giving "DeviceProperty_0".
            return CreateDevicePropertyColumnKey(id.GetValueOrDefault().ToString(CultureInfo.InvariantCulture));
        }

        public static string CreateDevicePropertyColumnKey(string id)
        {
            return DevicePropertyColumnPrefix + id;
        }

        public static int GetDevicePropertyColumnId(string columnName)
        {
            // Strips the prefix and parses the rest, so "DeviceProperty_12" gives 12. Substring
            // throws if the name is shorter than the prefix, and Convert.ToInt32 throws
            // FormatException on a non-numeric remainder.
            return Convert.ToInt32(columnName.Substring(DevicePropertyColumnPrefix.Length));
        }

        public static void InitDevicePropertyDefinitions(
            IEnumerable<DevicePropertyDefinitionSetup> devicePropertyDefinitions,
            IEnumerable<Language.Language> guiLanguages)
        {
            // Definitions without an Id are dropped; a duplicate id makes ToDictionary throw
            // ArgumentException.
            All =
                devicePropertyDefinitions.Where(x => x.Id.HasValue).ToDictionary(x => x.Id.GetValueOrDefault());

            // Materialised once because the languages are walked again for every definition.
            var guiLanguagesList = guiLanguages.ToList();
            foreach (var devicePropertyDefinition in All)
            {
                foreach (var language in guiLanguagesList)
                {
                    // An empty or missing name gets a marker; for example, id 7 with no "de" name
                    // becomes "#DeviceProperty_7_de".
                    if (string.IsNullOrEmpty(devicePropertyDefinition.Value.PropertyName.GetString(language.LanguageCode)))
                    {
                        var value = $"#{CreateDevicePropertyColumnKey(devicePropertyDefinition.Value.Id)}_{language.LanguageCode}";

                        devicePropertyDefinition.Value.PropertyName.SetString(language.LanguageCode, value);
                    }
                }
            }
        }

        public static bool IsDevicePropertyColumn(string columnName)
        {
            // Uses string.StartsWith without a comparison argument, so the check follows the
            // current culture's rules.
            return columnName.StartsWith(DevicePropertyColumnPrefix);
        }

        #endregion
    }
}
