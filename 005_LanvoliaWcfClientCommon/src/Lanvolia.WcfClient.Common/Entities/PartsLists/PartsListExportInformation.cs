namespace Lanvolia.WcfClient.Common.Entities.PartsLists
{
    using System.Collections.Generic;
    using Lanvolia.WcfClient.Common.Enums;

    /// <summary>
    /// Object for Export Parts List
    /// </summary>
    public class PartsListExportInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PartsListExportInformation" /> class.
        /// </summary>
        public PartsListExportInformation()
        {
            // Items starts as an empty list so callers can add entries without a null check. The
            // public setter can still replace it, including with null.
            this.Items = new List<PartsListExportItemInformation>();
        }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public List<PartsListExportItemInformation> Items { get; set; }

        /// <summary>
        /// Gets or sets the excel version.
        /// </summary>
        /// <value>
        /// The excel version.
        /// </value>
        public ExcelVersion ExcelVersion { get; set; }

        /// <summary>
        /// Gets or sets the data language.
        /// </summary>
        public string DataLanguage { get; set; }

        /// <summary>
        /// Gets or sets the UI language of the gui client.
        /// </summary>
        public string GuiLanguage { get; set; }
    }
}
