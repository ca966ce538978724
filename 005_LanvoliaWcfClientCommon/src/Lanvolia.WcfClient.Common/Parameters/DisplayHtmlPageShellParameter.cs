/*
 * Holds settings for a shell view: a German and an English target URL, a checkbox flag with its
 * caption, a form caption and an optional size.
 */
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class DisplayHtmlPageShellParameter: IViewParameter
    {
        #region IViewParameter

        public string GermanTargetUrl { get; set; }

        public string EnglishTargetUrl { get; set; }

        public bool ShowCheckbox { get; set; }

        public object CallingForm { get; set; }

        public string ConfirmCheckboxCaption { get; set; }

        /// <summary>
        /// Getter/Setter for FormCaption
        /// </summary>
        public string FormCaption { get; set; }

        /// <summary>
        /// Nullable, so null can mark a width that was not given, apart from any number.
        /// </summary>
        public int? FormWidth { get; set; }

        public int? FormHeight { get; set; }

        #endregion
    }
}
