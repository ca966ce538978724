using Lanvolia.Common;

namespace Lanvolia.WcfClient.Common.Entities.UniversalApprovals
{
    /// <summary>
    ///     Represents a Universal approval with its NodeName
    /// </summary>
    public class UniversalApprovalWithNodeName : UniversalApproval
    {
        /// <summary>
        ///     Gets or sets the full path.
        /// </summary>
        /// <value>
        ///     The full path.
        /// </value>
        public MultilanguageString FullPath { get; set; }

        /// <summary>
        ///     Gets or sets the name of the node.
        /// </summary>
        /// <value>
        ///     The name of the node.
        /// </value>
        public MultilanguageString NodeName { get; set; }
    }
}
