/*
 * Holds a universal approval, a composed device and an IsUniversalApproval flag. The class itself
 * does not tie the flag to which reference is set.
 */
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class DeviceOrUniversalApprovalHistoryEntry
    {
        public bool IsUniversalApproval { get; set; }

        public UniversalApproval UniversalApproval { get; set; }

        public ComposedDevice ComposedDevice { get; set; }       
    }
}
