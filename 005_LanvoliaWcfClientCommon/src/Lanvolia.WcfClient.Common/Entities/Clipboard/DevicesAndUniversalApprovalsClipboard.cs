/*
 * Extends the devices clipboard with universal approvals and a separate list of the node-device
 * links those approvals had at their source.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;

namespace Lanvolia.WcfClient.Common.Entities.Clipboard
{
    public class DevicesAndUniversalApprovalsClipboard : DevicesClipboard
    {
        #region Public Properties

        public List<UniversalApproval> UniversalApprovals { get; set; }

        public List<NodeDeviceLink> OriginalNodeDeviceLinksForUniversalApprovals { get; set; }

        #endregion
    }
}
