using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    /// <summary>
    /// Export settings for a grid. The bools start false and the strings null.
    /// </summary>
    public class ExcelGridExportParameter : IViewParameter
    {
        public string Caption { get; set; }

        public bool UniqueFileName { get; set; }

        /// <summary>
        /// Used as given. UniqueFileName is a separate flag and does not alter this string here.
        /// </summary>
        public string DefaultFileName { get; set; }

        /// <summary>
        /// Typed object, so the receiver must cast it to its concrete grid type.
        /// </summary>
        public object GridEx { get; set; }

        public object CallingForm { get; set; }

        /// <summary>
        /// If true, the item "Only part list items" is shown in the shell. If false, it will not be shown.
        /// </summary>
        public bool AllowPartsListExport { get; set; }

        /// <summary>
        /// If true, the default export format (AllowPartsListExport => true) is shown.
        /// If false, the last used format is shown (independent whether AllowPartsListExport is true or false).
        /// </summary>
        public bool AllowDefaultExportFormat { get; set; }
    }
}
