using System.Diagnostics;

namespace Lanvolia.WcfClient.Common.Entities.UniversalApprovals
{
    /// <summary>
    /// This group contains all filter values for creating a universal approval.
    /// </summary>
    [DebuggerDisplay("Denomination = {DenominationPattern}, IsRegex = {IsRegexPattern} ArticleNumber = {ArticleNumberPattern} ArticleType = {ArticleTypePattern} AdditionallyApproveByAN_AT = {AdditionallyApproveByArticleNumberAndArticleType} Standard = {StandardPattern}")]
    public class UniversalApprovalFilter
    {
        /// <summary>
        /// Gets or sets the manufacturer pattern.
        /// </summary>
        /// <value>
        /// The manufacturer pattern.
        /// </value>
        public int? ManufacturerIdPattern { get; set; }

        /// <summary>
        /// Gets or sets the article number pattern.
        /// </summary>
        /// <value>
        /// The article number pattern.
        /// </value>
        public string ArticleNumberPattern { get; set; }

        /// <summary>
        /// Gets or sets the article type pattern.
        /// </summary>
        /// <value>
        /// The article type pattern.
        /// </value>
        public string ArticleTypePattern { get; set; }

        /// <summary>
        /// Gets or sets the standard pattern.
        /// </summary>
        /// <value>
        /// The standard pattern.
        /// </value>
        public string StandardPattern { get; set; }

        /// <summary>
        /// Gets or sets the denomination pattern.
        /// </summary>
        /// <value>
        /// The denomination pattern.
        /// </value>
        public string DenominationPattern { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether pattern should be evaluated as a regex pattern
        /// </summary>
        public bool IsRegexPattern { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether universal approval should be additionally approved
        /// by the product type and the article type
        /// </summary>
        public bool AdditionallyApproveByArticleNumberAndArticleType { get; set; }
    }
}
