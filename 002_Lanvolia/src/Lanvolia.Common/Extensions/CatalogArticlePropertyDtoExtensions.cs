/*
 * Reads and writes a catalog article property's value by testing its runtime subtype: string,
 * number or virtual. Setting supports only the string and number kinds, while the three getters
 * also accept virtual properties; any other subtype throws InvalidOperationException. The getters
 * differ in output: the raw value as object, text resolved for one language from a multilanguage
 * string, or a single string with numbers formatted in invariant culture.
 */
using Lanvolia.WcfDto.Dtos;
using System;
using System.Globalization;
using Evlevel.Common.Extensions;

namespace Lanvolia.Common.Extensions
{
    public static class CatalogArticlePropertyDtoExtensions
    {
        /// <summary>
        /// Virtual properties cannot be set here and fall through to the exception.
        /// </summary>
        public static void SetPropertyValue(this CatalogArticlePropertyDto property, string value, CultureInfo cultureInfo)
        {
            if (property is CatalogArticleStringPropertyDto stringProperty)
            {
                stringProperty.PropertyValue = value;
            }
            else if (property is CatalogArticleNumberPropertyDto decimalProperty)
            {
                // The culture is passed by its name, so cultureInfo must not be null.
                decimalProperty.PropertyValue = value.TryParseDecimal(cultureInfo.Name);
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        public static object GetPropertyValue(this CatalogArticlePropertyDto property)
        {
            if (property is CatalogArticleStringPropertyDto stringProperty)
            {
                return stringProperty.PropertyValue;
            }
            else if (property is CatalogArticleNumberPropertyDto decimalProperty)
            {
                return decimalProperty.PropertyValue;
            }
            else if (property is CatalogArticleVirtualPropertyDto virtualProperty)
            {
                return virtualProperty.PropertyValue;
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        public static object GetPropertyValueForLanguage(this CatalogArticlePropertyDto property, string languageCode)
        {
            if (property is CatalogArticleStringPropertyDto stringProperty)
            {
                // String and virtual values are read as serialized multilanguage text and resolved
                // for languageCode through TryAnyFoundLanguage; numbers come back unchanged.
                return stringProperty.PropertyValue.AsMultilanguageString().TryAnyFoundLanguage(languageCode);
            }
            else if (property is CatalogArticleNumberPropertyDto decimalProperty)
            {
                return decimalProperty.PropertyValue;
            }
            else if (property is CatalogArticleVirtualPropertyDto virtualProperty)
            {
                return virtualProperty.PropertyValue.AsMultilanguageString().TryAnyFoundLanguage(languageCode);
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        public static string GetPropertyValueAsString(this CatalogArticlePropertyDto property)
        {
            if (property is CatalogArticleStringPropertyDto stringProperty)
            {
                // Unlike GetPropertyValueForLanguage, the stored string is returned whole, without
                // picking a language.
                return stringProperty.PropertyValue;
            }
            else if (property is CatalogArticleNumberPropertyDto decimalProperty)
            {
                // Invariant culture keeps '.' as the decimal separator, so 1234.5 becomes "1234.5"
                // whatever the current culture; a null number stays null through the ?. operator.
                return decimalProperty.PropertyValue?.ToString(CultureInfo.InvariantCulture);
            }
            else if (property is CatalogArticleVirtualPropertyDto virtualProperty)
            {
                return virtualProperty.PropertyValue;
            }
            else
            {
                throw new InvalidOperationException();
            }
        }
    }
}
