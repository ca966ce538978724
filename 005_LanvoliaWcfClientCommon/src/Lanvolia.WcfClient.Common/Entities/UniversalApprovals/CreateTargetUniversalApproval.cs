using Lanvolia.WcfClient.Common.Entities.Nodes;


namespace Lanvolia.WcfClient.Common.Entities.UniversalApprovals
{
    /// <summary>
    /// Describes a source/target pair for duplicating universal approvals
    /// </summary>
    public class CreateTargetUniversalApproval
    {
        /// <summary>
        /// Gets or sets the id of the approval that should be duplicated
        /// </summary>
        public int ReferenceUniversalApprovalId
        {
            // Both ids are non-nullable here, unlike the int? members of the same names on
            // UniversalApproval, so each pair always names a concrete source and target.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the identifier of the approval target node
        /// </summary>
        /// <value>
        /// The node identifier.
        /// </value>
        public int ApprovedInNodeId
        {
            get;
            set;
        }
    }
}
