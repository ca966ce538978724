using System;
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.NodeLinks
{
    /// <summary>
    /// Describes a composed device history action entry
    /// </summary>
    /// <seealso cref="Lanvolia.WcfClient.Common.Entities.Devices.ComposedDevice" />
    public class NodeDeviceLinkHistoryActionEntryWithDevice : ComposedDevice
    {
        /// <summary>
        /// The ChangeTypeChangeState property extracted of the deserialized contained object
        /// </summary>
        public MflHistoryChangeLogState ChangeLogChangeState
        {
            // Typed as MflHistoryChangeLogState, unlike the string of the same name on
            // NodeDeviceLinkHistoryActionEntry.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the change log created at.
        /// </summary>
        public DateTime ChangeLogCreatedAt
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the change log date updated.
        /// </summary>
        public DateTime ChangeLogDateUpdated
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the change log user name updated.
        /// </summary>
        public string ChangeLogUserNameUpdated
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the approved in node identifier.
        /// </summary>
        public int? ApprovedInNodeId
        {
            // The approval members share names and types with those on UniversalApproval. The ids
            // are nullable, so null is a valid value.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether universal approval should be additionally approved
        /// by the product type and the article type
        /// </summary>
        public bool AdditionallyApproveByArticleNumberAndArticleType
        {
            get;
            set;

        }

        /// <summary>
        /// Gets or sets a value indicating whether pattern should be evaluated as a regex pattern
        /// </summary>
        public bool IsRegexPattern
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the id of the universal approval this approval is based on
        /// </summary>
        public int? ReferenceUniversalApprovalId
        {
            get; 
            set;
        }

        /// <summary>
        /// Gets or sets the approved in node permissions for current user.
        /// </summary>
        public IList<NodePermissionFunction> ApprovedInNodePermissionsForCurrentUser
        {
            // Nothing here initialises this list, so check it for null before calling Contains.
            get;
            set;
        }
    }
}
