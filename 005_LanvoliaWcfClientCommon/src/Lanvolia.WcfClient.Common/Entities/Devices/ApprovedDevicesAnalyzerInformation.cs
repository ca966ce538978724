/*
 * Groups three lists into one object: composed devices, universal approvals and the nodes for
 * those approvals. None is initialized here, so each stays null until assigned.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class ApprovedDevicesAnalyzerInformation
    {
        public IList<ComposedDevice> Devices { get; set; }

        public IList<UniversalApproval> UniversalApprovals { get; set; }

        public IList<Node> NodesForUniversalApprovals { get; set; }
    }
}
