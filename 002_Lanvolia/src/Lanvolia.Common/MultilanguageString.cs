using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Lanvolia.Common
{
    /// <summary>
    /// A text in several languages, keyed by language code ("" is the text without a language).
    /// Its xml form (<see cref="Xml"/>) is how the server stores it in a string.
    /// </summary>
    public class MultilanguageString
    {
        private const string RootElement = "MultilanguageString";
        private const string TranslationElement = "Translation";
        private const string LanguageAttribute = "Language";

        public MultilanguageString()
        {
            Translations = new Dictionary<string, string>();
        }

        /// <summary>
        /// Reads the xml form; a text that is no such xml becomes the text without a language.
        /// </summary>
        public MultilanguageString(string value)
            : this()
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            if (value.StartsWith("<" + RootElement))
            {
                try
                {
                    foreach (var element in XElement.Parse(value).Elements(TranslationElement))
                    {
                        Translations[(string)element.Attribute(LanguageAttribute) ?? string.Empty] = element.Value;
                    }

                    return;
                }
                catch (XmlException)
                {
                }
            }

            Translations[string.Empty] = value;
        }

        public MultilanguageString(IDictionary<string, string> translations)
        {
            Translations = translations == null ? new Dictionary<string, string>() : new Dictionary<string, string>(translations);
        }

        public Dictionary<string, string> Translations { get; private set; }

        public string this[string language]
        {
            get { return GetString(language); }
            set { SetString(language, value); }
        }

        public string GetString(string language)
        {
            string value;
            return Translations.TryGetValue(language ?? string.Empty, out value) ? value : null;
        }

        public void SetString(string language, string value)
        {
            Translations[language ?? string.Empty] = value;
        }

        /// <summary>
        /// The text in the language asked for, else the one without a language, else the first there is.
        /// </summary>
        public string TryAnyFoundLanguage(string language)
        {
            return GetString(language)
                ?? GetString(string.Empty)
                ?? Translations.Values.FirstOrDefault(v => !string.IsNullOrEmpty(v))
                ?? string.Empty;
        }

        public MultilanguageString GetClone()
        {
            return new MultilanguageString(Translations);
        }

        public string Xml()
        {
            return new XElement(
                RootElement,
                Translations.Select(t => new XElement(TranslationElement, new XAttribute(LanguageAttribute, t.Key), t.Value ?? string.Empty)))
                .ToString(SaveOptions.DisableFormatting);
        }

        public override string ToString()
        {
            return TryAnyFoundLanguage(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
        }

        /// <summary>
        /// A plain text (or the xml form) becomes a multilanguage string, as the constructor reads it; null stays null.
        /// </summary>
        public static implicit operator MultilanguageString(string value)
        {
            return value == null ? null : new MultilanguageString(value);
        }

        /// <summary>
        /// A copy of another multilanguage string (its translations); null gives an empty one.
        /// </summary>
        public MultilanguageString(MultilanguageString value)
            : this(value == null ? null : value.Translations)
        {
        }

        /// <summary>
        /// A text in one language.
        /// </summary>
        public MultilanguageString(string value, string language)
            : this()
        {
            SetString(language, value);
        }

        /// <summary>
        /// The text in the current UI language (as <see cref="ToString"/> gives it); null stays null.
        /// </summary>
        public static implicit operator string(MultilanguageString value)
        {
            return ReferenceEquals(value, null) ? null : value.ToString();
        }
    }
}
