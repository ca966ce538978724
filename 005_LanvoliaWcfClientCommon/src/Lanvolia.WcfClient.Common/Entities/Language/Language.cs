/*
 * Language item whose Text is "Language" followed by Id, so Id 5 gives "Language5" and a null Id
 * gives "Language".
 */
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.Language
{
    public class Language : IBaseItem
    {
        public int? Id { get; set; }
        public string ImageKey => "Language";
        public string LanguageCode { get; set; }
        public MultilanguageString LanguageName { get; set; }
        public int LanguagePriority { get; set; }
        public string Text => $"{ImageKey}{Id}";
    }
}
