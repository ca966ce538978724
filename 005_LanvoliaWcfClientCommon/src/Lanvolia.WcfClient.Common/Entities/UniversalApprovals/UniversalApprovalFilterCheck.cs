using System.Diagnostics;

namespace Lanvolia.WcfClient.Common.Entities.UniversalApprovals
{
    /// <summary>
    /// Group for universal approval check input
    /// </summary>
    [DebuggerDisplay("TestDataDenomination = {TestData.Denomination}, FilterIsRegex = {Filter.IsRegexPattern} TestDataArticleNumber = {TestData.ArticleNumber} TestDataManufacturerId = {TestData.ManufacturerId} FilterArticleType = {Filter.ArticleTypePattern} AdditionallyApproveByAN_AT = {Filter.AdditionallyApproveByArticleNumberAndArticleType} FilterStandard = {Filter.StandardPattern} TestDataArticleType = {TestData.ArticleType}")]
    public class UniversalApprovalFilterCheck
    {
        /// <summary>
        /// Gets or sets the filter.
        /// </summary>
        /// <value>
        /// The filter.
        /// </value>
        public UniversalApprovalFilter Filter { get; set; }

        /// <summary>
        /// Gets or sets the test data.
        /// </summary>
        /// <value>
        /// The test data.
        /// </value>
        public UniversalApprovalTestData TestData { get; set; }
    }
}
