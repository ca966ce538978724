/*
 * Adds helpers over MultilanguageString, whose Translations map language keys to text. The Trim
 * variants route through InternalTrim, which edits the instance in place and returns it: each
 * translation is trimmed, then any translation left null, empty or whitespace is removed.
 * EnsureEmptyTranslation also mutates its argument, while Concat builds its result on a clone of
 * the first string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evlevel.Common.Extensions;

namespace Lanvolia.Common.Extensions
{
    public static class MultilanguageStringExtensions
    {
        public static MultilanguageString AsMultilanguageString(this string value)
        {
            return new MultilanguageString(value);
        }

        public static MultilanguageString ToMultilanguageString(this Dictionary<string, string> value)
        {
            return new MultilanguageString(value);
        }

        public static bool IsEmpty(this MultilanguageString multilanguageString)
        {
            // Only the entry count is checked, so an instance holding only empty strings still
            // counts as non-empty.
            return multilanguageString.Translations.Count == 0;
        }

        public static MultilanguageString Trim(this MultilanguageString multilanguageString, params char[] characters)
        {
            return InternalTrim(multilanguageString, s => s.Trim(characters));
        }

        public static MultilanguageString Trim(this MultilanguageString multilanguageString, string value)
        {
            return InternalTrim(multilanguageString, s => s.TrimStart(value).TrimEnd(value));
        }

        public static MultilanguageString TrimWhitespaceAndNewLines(this MultilanguageString multilanguageString)
        {
            // Only space, newline and carriage return are trimmed; tabs survive.
            return Trim(multilanguageString, ' ', '\n', '\r');
        }

        /// <summary>
        /// concat two multilanguageStrings
        /// </summary>
        /// <param name="mls1"></param>
        /// <param name="mls2"></param>
        /// <param name="separator">separates the two strings</param>
        /// <returns></returns>
        public static MultilanguageString Concat(this MultilanguageString mls1, MultilanguageString mls2, string separator)
        {
            // The union of both key sets is walked, so a language present on only one side still
            // gets an entry, built from whatever GetString returns for each side and joined with
            // the separator.
            var langues = mls1.Translations.Keys.Union(mls2.Translations.Keys);
            // Cloning keeps mls1 unchanged; the loop writes only into result.
            var result = mls1.GetClone();
            foreach (var language in langues)
            {
                var string1 = result.GetString(language);
                result.SetString(language, string1 + separator + mls2.GetString(language));
            }
            return result;
        }

        /// <summary>
        /// makes sure, that, if the multilanguageString passed is empty, a translation exists for the empty string
        /// </summary>
        /// <param name="multilanguageString"></param>
        /// <returns></returns>
        public static MultilanguageString EnsureEmptyTranslation(this MultilanguageString multilanguageString)
        {
            // Only an instance with no translations gets the empty-key entry; a non-empty one is
            // returned untouched.
            if (multilanguageString.Translations.Count == 0)
            {
                multilanguageString.SetString(string.Empty, string.Empty);
            }
            return multilanguageString;
        }

        public static bool AnyTranslationMatches(this MultilanguageString multilanguageString, MultilanguageString multilanguageStringToCompare)
        {
            // Each language from either side is resolved through TryAnyFoundLanguage on both
            // instances and compared with ordinal string equality; when both have no translations
            // the union is empty and the result is false.
            return multilanguageString.Translations.Keys.Union(multilanguageStringToCompare.Translations.Keys)
                .Any(t => multilanguageString.TryAnyFoundLanguage(t) == multilanguageStringToCompare.TryAnyFoundLanguage(t));
        }

        private static MultilanguageString InternalTrim(this MultilanguageString multilanguageString, Func<string, string> trimFunction)
        {
            // Keys are snapshotted with ToList so the loop never enumerates the collection it is
            // changing through the indexer.
            foreach (var languageKey in multilanguageString.Translations
                .Select(t => t.Key)
                .ToList())
            {
                multilanguageString[languageKey] = trimFunction(multilanguageString[languageKey]);
            }

            // This second pass drops translations that trimming left null, empty or
            // whitespace-only, again over a snapshot because Remove alters the collection; for
            // example {en:"  ", de:" x "} trimmed by spaces ends as {de:"x"}.
            foreach (var languageKey in multilanguageString.Translations
                .Where(t => string.IsNullOrWhiteSpace(t.Value))
                .Select(t => t.Key)
                .ToList())
            {
                multilanguageString.Translations.Remove(languageKey);
            }
            return multilanguageString;
        }
    }
}
