namespace Lanvolia.WcfClient.Common.Entities.PartsLists
{
    using System;
    using Lanvolia.WcfClient.Common.Enums;

    /// <summary>
    /// Object for Getting Excel Template for organization
    /// </summary>
    public class PartsListTemplateInformation
    {
        /// <summary>
        /// Gets or sets the excel version.
        /// </summary>
        public ExcelVersion ExcelVersion { get; set; }

        /// <summary>
        /// Gets or sets the UI language of the client.
        /// </summary>
        public string GuiLanguage { get; set; }
    }
}
