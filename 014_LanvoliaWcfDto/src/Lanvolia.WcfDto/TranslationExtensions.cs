/*
 * Extension methods that turn an enum value into a localized string from the EnumResources table.
 * When no string is found, they fall back to the text "TypeName.ValueName".
 */
using System;
using System.Globalization;
using Lanvolia.WcfDto.Properties;

namespace Lanvolia.WcfDto
{
    public static class TranslationExtensions
    {
        public static string Translate(this Enum value, CultureInfo cultureInfo)
        {
            var enumType = value.GetType().Name;
            var enumValue = value.ToString();
            var defaultResult = enumType + "." + enumValue;

            try
            {
                // The resource key is the type name directly followed by the value name. For
                // example, value Mfl of type NodeTypeEnum gives the key "NodeTypeEnumMfl".
                var resourceName = string.Format("{0}{1}", enumType, enumValue);
                // A key with no resource entry yields null, which falls back to defaultResult.
                return EnumResources.ResourceManager.GetString(resourceName, cultureInfo) ?? defaultResult;
            }
            catch (Exception)
            {
                // Any exception during the lookup also returns the fallback text rather than
                // propagating.
                return defaultResult;
            }
        }

        public static string Translate(this Enum value, string language)
        {
            // new CultureInfo throws for an unknown culture name, and that throw happens outside
            // the try, so it reaches the caller.
            return value.Translate(new CultureInfo(language));
        }
    }
}
