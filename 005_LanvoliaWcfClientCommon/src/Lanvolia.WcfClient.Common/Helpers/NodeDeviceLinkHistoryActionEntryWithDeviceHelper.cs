/*
 * Lazily appends the node's current-user permissions to each entry's approved list as the sequence
 * is enumerated, creating the list first if it is null. Entries are changed in place, so
 * enumerating the result twice adds the permissions twice.
 */
namespace Lanvolia.WcfClient.Common.Helpers
{
    using System.Collections.Generic;

    using Lanvolia.WcfClient.Common.Entities.Nodes;
    using Lanvolia.WcfClient.Common.Entities.NodeLinks;

    using Evlevel.Common.Extensions;

    public static class NodeDeviceLinkHistoryActionEntryWithDeviceHelper
    {
        public static IEnumerable<NodeDeviceLinkHistoryActionEntryWithDevice> AttachNodePermissions(
            this IEnumerable<NodeDeviceLinkHistoryActionEntryWithDevice> devices,
            Node node)
        {
            foreach (var d in devices)
            {
                if (d.ApprovedInNodePermissionsForCurrentUser == null)
                {
                    d.ApprovedInNodePermissionsForCurrentUser = new List<Enums.NodePermissionFunction>();
                }

                d.ApprovedInNodePermissionsForCurrentUser.AddRange(node.NodePermissionsForCurrentUser);

                yield return d;
            }
        }
    }
}
