using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Eplan.EplApi.Base;
using Lanvolia.WcfClient.Plugins.Eplan2.Data;
using Lanvolia.WcfClient.Plugins.Eplan2.Data.Properties;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Enums;
using Newtonsoft.Json;

namespace Lanvolia.WcfClient.Plugins.Eplan2
{
    /// <summary>The add-in's helpers: its log and the extension methods its code calls.</summary>
    public static class Extensions
    {
        /// <summary>Writes a line to the add-in's log (the trace listeners).</summary>
        public static void LogWarning(string message)
        {
            Trace.WriteLine(message, "Lanvolia.Eplan2");
        }

        public static bool IsEmpty(this string value) => string.IsNullOrEmpty(value);

        public static bool IsNotEmpty(this string value) => !string.IsNullOrEmpty(value);

        /// <summary>
        /// A null sequence also counts as empty, so callers need no separate null check.
        /// </summary>
        public static bool IsEmpty<T>(this IEnumerable<T> source) => source == null || !source.Any();

        public static string FormatString(this string format, params object[] args) => string.Format(format, args);

        public static string ToStringSafe(this object value) => value?.ToString() ?? string.Empty;

        /// <summary>
        /// Invariant culture with integer style: "12" gives 12; "1.5", "" or null give
        /// defaultValue.
        /// </summary>
        public static int ToInt(this string value, int defaultValue) =>
            int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : defaultValue;

        public static int ToInt(this MLString value, int defaultValue) => value.DefaultText.ToInt(defaultValue);

        /// <summary>The number the text holds, null when it holds none.</summary>
        public static int? ToInt(this MLString value) =>
            int.TryParse(value.DefaultText, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : (int?)null;

        /// <summary>The text as EPLAN multi-language string (language independent).</summary>
        public static MultiLangString ToMultiLangString(this string value)
        {
            var res = new MultiLangString();
            // Stored under the language-independent code, so every EPLAN language shows it; null
            // is stored as an empty text.
            res.AddString(ISOCode.Language.L___, value ?? string.Empty);
            return res;
        }

        /// <summary>The device status stored as text (its name), Undefined when it is none.</summary>
        public static DeviceStatusEnum ToDeviceStatus(this string value) =>
            Enum.TryParse(value, out DeviceStatusEnum status) ? status : default(DeviceStatusEnum);

        /// <summary>Whether the item is standard or optional (electric, fluid, mechanic): such an item names its device.</summary>
        public static bool HasStandardNeutralisation(this PartsListItemDto item) =>
            item.Neutralisation == CadDeviceNeutralisationEnum.Standard ||
            item.Neutralisation == CadDeviceNeutralisationEnum.OptionalElectric ||
            item.Neutralisation == CadDeviceNeutralisationEnum.OptionalFluid ||
            item.Neutralisation == CadDeviceNeutralisationEnum.OptionalMechanic;

        /// <summary>Whether a stored property of the device differs from the other's (null and empty texts are the same).</summary>
        public static bool Differs(this LanvoliaDevice device, LanvoliaDevice other, string propertyName)
        {
            // GetProperty gives null for an unknown name, so propertyName must be a public
            // property of LanvoliaDevice.
            var property = typeof(LanvoliaDevice).GetProperty(propertyName);
            var value = property.GetValue(device);
            var otherValue = property.GetValue(other);
            if (property.PropertyType == typeof(string))
            {
                // Only for string properties do null and "" count as equal.
                return ((string)value ?? string.Empty) != ((string)otherValue ?? string.Empty);
            }
            // object.Equals compares boxed values by value, so two equal ints do not differ.
            return !Equals(value, otherValue);
        }

        public static string ToJson(this object value, Formatting formatting = Formatting.None) => JsonConvert.SerializeObject(value, formatting);

        public static T FromJson<T>(this string json) => JsonConvert.DeserializeObject<T>(json);

        public static List<T> EmptyListIfNull<T>(this IEnumerable<T> source) => source?.ToList() ?? new List<T>();

        public static List<T> AsList<T>(this T item) => new List<T> { item };

        public static IEnumerable<T> AsEnumerable<T>(this T item) where T : ViewModelBase => new[] { item };

        /// <summary>Runs the action on each item as the sequence is read.</summary>
        public static IEnumerable<T> OnEach<T>(this IEnumerable<T> source, Action<T> action) => source.Select(x =>
        {
            // Lazy: the action runs only while the result is enumerated, and again on every
            // further enumeration.
            action(x);
            return x;
        });

        /// <summary>The file name, or the first free one "name (n).ext" when a file of that name exists.</summary>
        public static string MakeSureNotExists(this string fileName)
        {
            var result = fileName;
            // With "a.txt" and "a (1).txt" both present, this yields "a (2).txt"; the number is
            // always added to the original name.
            for (var i = 1; File.Exists(result); i++)
            {
                // GetDirectoryName gives null for a root path; the empty string then keeps the
                // bare file name.
                result = Path.Combine(Path.GetDirectoryName(fileName) ?? string.Empty, $"{Path.GetFileNameWithoutExtension(fileName)} ({i}){Path.GetExtension(fileName)}");
            }
            return result;
        }
    }
}
