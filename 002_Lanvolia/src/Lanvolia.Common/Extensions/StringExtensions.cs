/*
 * Truncates a string to at most the given length, keeping null as null; a negative length throws.
 */
using System;

namespace Lanvolia.Common.Extensions
{
    public static class StringExtensions
    {
        public static string Limit(this string value, int length)
        {
            return value?.Substring(0, Math.Min(length, value.Length));
        }
    }
}
