namespace Lanvolia.WcfClient.Common.Entities.UniversalApprovals
{
    /// <summary>
    ///     Universal approval test data
    /// </summary>
    public class UniversalApprovalTestData
    {
        /// <summary>
        ///     Gets or sets the name of the manufacturer.
        /// </summary>
        /// <value>
        ///     The name of the manufacturer.
        /// </value>
        public string ManufacturerName { get; set; }

        /// <summary>
        ///     Gets or sets the article number.
        /// </summary>
        /// <value>
        ///     The article number.
        /// </value>
        public string ArticleNumber { get; set; }

        /// <summary>
        ///     Gets or sets the type of the article.
        /// </summary>
        /// <value>
        ///     The type of the article.
        /// </value>
        public string ArticleType { get; set; }

        /// <summary>
        ///     Gets or sets the std.
        /// </summary>
        /// <value>
        ///     The std.
        /// </value>
        public string Standard { get; set; }

        /// <summary>
        ///     Gets or sets the denomination.
        /// </summary>
        /// <value>
        ///     The denomination.
        /// </value>
        public string Denomination { get; set; }
    }
}
