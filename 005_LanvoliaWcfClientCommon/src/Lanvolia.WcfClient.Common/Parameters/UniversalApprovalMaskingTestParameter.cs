using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    /// <summary>
    /// UniversalApproval stays null until assigned. IsRegexPattern starts false.
    /// </summary>
    public class UniversalApprovalMaskingTestParameter : IViewParameter
    {
        public UniversalApproval UniversalApproval { get; set; }

        public object CallingForm { get; set; }

        /// <summary>
        /// If it is true, the test field consists of a regex pattern not the masking pattern.
        /// </summary>
        public bool IsRegexPattern { get; set; }
    }
}
