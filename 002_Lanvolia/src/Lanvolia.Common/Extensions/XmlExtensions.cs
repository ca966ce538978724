/*
 * Cleans text for XML in two ways: dropping raw characters that XmlConvert.IsXmlChar rejects, and
 * removing hexadecimal character references whose first decoded character it rejects. The
 * translate helpers first resolve a serialized multilanguage string for one language, by exact key
 * or via TryAnyFoundLanguage, then strip raw illegal characters.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace Lanvolia.Common.Extensions
{
    public static class XmlExtensions
    {
        public static string StripIllegalXmlCharacters(this string source)
        {
            if(source == null)
            {
                return null;
            }
            // Surrogate halves fail IsXmlChar, so characters outside the Basic Multilingual Plane
            // are dropped as well.
            return new string((from c in source where XmlConvert.IsXmlChar(c) select c).ToArray());
        }

        public static string StripIllegalEscapedXmlCharacters(this string source)
        {
            // The # is escaped because IgnorePatternWhitespace would otherwise start a comment
            // there; only hex references match, so &#x41; is kept, &#x1; removed, and decimal
            // forms pass through. Unlike StripIllegalXmlCharacters, null input throws.
            return Regex.Replace(source, @"&\#x[\dA-F]+;", ComputeReplacement, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
        }

        public static string TranslateStringAndRemoveIllegalXmlCharacters(this string value, string language)
        {
            return value.AsMultilanguageString()[language].StripIllegalXmlCharacters();
        }

        public static string TranslateStringForFirstFoundLanguageAndRemoveIllegalXmlCharacters(this string value, string language)
        {
            return value.AsMultilanguageString().TryAnyFoundLanguage(language).StripIllegalXmlCharacters();
        }

        private static string ComputeReplacement(Match m)
        {
            // Only the first decoded character decides whether the whole reference is kept.
            char c = System.Web.HttpUtility.HtmlDecode(m.Value)[0];
            if (!XmlConvert.IsXmlChar(c))
                return string.Empty;

            return m.Value;
        }
    }
}
