using System.Collections.Generic;
using System.Linq;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.Language;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Common.Extensions
{
    public static class MultilanguageStringExtensions
    {
        /// <summary>
        /// Fills the translations for all not set languages of the multi language string.
        /// </summary>
        /// <param name="multilanguageString">The multilanguage string.</param>
        /// <param name="languages">The languages.</param>
        public static void FillAllNotSetLanguagesOfTheMultiLanguageString(this MultilanguageString multilanguageString, IEnumerable<Language> languages)
        {
            if (null == multilanguageString)
            {
                return;
            }

            var setTranslations = multilanguageString.Translations.Values.Where(t => t.IsNotEmpty()).ToList();
            // Filling only happens when exactly one translation is set; with none or several there
            // is no single source text, so the string is left as it is.
            if (1 != setTranslations.Count)
            {
                return;
            }
            // fill it with the string of the set language
            foreach (var language in languages)
            {
                // Only null or empty languages are filled, so existing translations are never
                // overwritten.
                if (string.IsNullOrEmpty(multilanguageString[language.LanguageCode]))
                {
                    multilanguageString[language.LanguageCode] = setTranslations.Single();
                }
            }
        }
    }
}
