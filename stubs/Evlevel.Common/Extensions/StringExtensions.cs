// Stand-in of the maker's library Evlevel.Common (not to be had): the string extensions the parts call, written from their callers.
using System;
using System.Globalization;

namespace Evlevel.Common.Extensions
{
    public static class StringExtensions
    {
        /// <summary>Removes the given text from the start, as often as it stands there.</summary>
        public static string TrimStart(this string value, string trim)
        {
            if (value == null || string.IsNullOrEmpty(trim))
            {
                return value;
            }

            while (value.StartsWith(trim, StringComparison.Ordinal))
            {
                value = value.Substring(trim.Length);
            }

            return value;
        }

        /// <summary>Removes the given text from the end, as often as it stands there.</summary>
        public static string TrimEnd(this string value, string trim)
        {
            if (value == null || string.IsNullOrEmpty(trim))
            {
                return value;
            }

            while (value.EndsWith(trim, StringComparison.Ordinal))
            {
                value = value.Substring(0, value.Length - trim.Length);
            }

            return value;
        }

        /// <summary>Parses a decimal in the culture of the given name; null where it is no number.</summary>
        public static decimal? TryParseDecimal(this string value, string cultureName)
        {
            decimal result;
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.GetCultureInfo(cultureName ?? string.Empty), out result) ? result : (decimal?)null;
        }
    

        /// <summary>Whether the text has at least one character.</summary>
        public static bool IsNotEmpty(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>Parses an integer (invariant culture); null where the text is no integer.</summary>
        public static int? TryParseInt(this string value)
        {
            int result;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : (int?)null;
        }

        /// <summary>Whether the text is null or has no character (the opposite of IsNotEmpty).</summary>
        public static bool IsEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
