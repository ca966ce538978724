using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    /// <summary>
    /// Parameter for editing a multilanguage string. EditMode and ReadOnly are separate flags, both
    /// false by default, and nothing here keeps them consistent.
    /// </summary>
    public class LocalizeParameter: IViewParameter
    {
        /// <summary>
        /// Getter/Setter for EditMode
        /// </summary>
        public bool EditMode { get; set; }

        /// <summary>
        /// Getter/Setter for MultiLanguageString
        /// </summary>
        public MultilanguageString MultiLanguageString { get; set; }

        /// <summary>
        /// Getter/Setter for ReadOnly
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Getter/Setter for Title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Description of IViewParameter.CallingForm
        /// </summary>
        public object CallingForm { get; set; }
    }
}
