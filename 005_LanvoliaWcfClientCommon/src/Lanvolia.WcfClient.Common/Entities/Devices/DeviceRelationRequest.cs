/*
 * Carries a device id, a node id and six boolean flags. None is nullable, so unset flags read as
 * false and unset ids as 0.
 */
namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class DeviceRelationRequest
    {
        public int DeviceId { get; set; }

        public int OnlyBeneathNodeId { get; set; }

        public bool RequestApprovedInNodes { get; set; }

        public bool RequestPredecessorsAndSuccessors { get; set; }

        public bool RequestComparableGroupsWithComparables { get; set; }

        public bool RequestPartsLists { get; set; }

        public bool RequestDeviceGroups { get; set; }

        public bool RequestLinkedInChapters { get; set; }
    }
}
