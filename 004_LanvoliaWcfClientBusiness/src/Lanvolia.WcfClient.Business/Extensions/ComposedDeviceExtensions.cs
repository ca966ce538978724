/*
 * Extension methods that refill node data on composed devices from a list of nodes, matching them
 * by node id, and that clone or convert device collections. The two DTO-based overloads gather and
 * dedupe the nodes from the DTOs, map them, and hand them to the node-list overloads. The restore
 * methods change the passed devices in place and return the same list, so callers may use either
 * the return value or the original list.
 */
using Lanvolia.WcfClient.Business.Services;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfDto.Dtos;
using System.Collections.Generic;
using System.Linq;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Business.Extensions
{
    public static class ComposedDeviceExtensions
    {
        /// <summary>
        /// Fills each node-device link's name, name path and, for plain devices, link type from the
        /// matching node. It then replaces each device's Nodes with the lookup instances.
        /// </summary>
        public static IEnumerable<ComposedDevice> RestoreNodesAndNodeNamesUsing(this IList<ComposedDevice> composedDevices,
            IEnumerable<Node> nodes)
        {
            // ToDictionary throws on duplicate node ids, which is why the DTO overloads apply
            // Distinct by Id first.
            var nodesLookupTable = nodes.ToDictionary(n => n.Id, n => n);
            
            composedDevices.ForEach(c =>
            {
                c.NodeDeviceLinks.ForEach(ndl =>
                {
                    // Links whose node is not in the input keep their current name, path and link
                    // type.
                    if (nodesLookupTable.ContainsKey(ndl.NodeId))
                    {
                        var node = nodesLookupTable[ndl.NodeId];
                        ndl.NodeName = node.NodeName;
                        ndl.NodeNamePath = node.NodeNamePath;

                        // Only KindOfDevice.Device recomputes the link type from the node type.
                        // Other kinds keep whatever LinkType they already had.
                        if (c.KindOfDevice == Common.Enums.KindOfDevice.Device)
                        {
                            ndl.LinkType = node.NodeType.ToNodeDeviceLinkType();
                        }
                    }
                });

                // Nodes without an id are dropped, and the rest are swapped for the lookup-table
                // objects, so devices that share a node id end up sharing one Node instance. An id
                // missing from the table throws KeyNotFoundException.
                c.Nodes = c.Nodes.Where(n => n.Id.HasValue).Select(n => nodesLookupTable[n.Id]).ToList();
            });

            return composedDevices;
        }

        /// <summary>
        /// Sets each device's NodeType from the node of its first node-device link.
        /// </summary>
        public static IEnumerable<ComposedDeviceWithNodeNameAndType> RestoreNodeTypesUsing(
            this IList<ComposedDeviceWithNodeNameAndType> composedDevices,
            IEnumerable<Node> nodes)
        {
            var nodesLookupTable = nodes.ToDictionary(n => n.Id, n => n);

            composedDevices.ForEach(c =>
            {
                // Only the first link counts. A device with no links, or whose first link's node
                // is unknown, keeps its existing NodeType.
                if (c.NodeDeviceLinks.Any() && nodesLookupTable.ContainsKey(c.NodeDeviceLinks.First().NodeId))
                {
                    c.NodeType = nodesLookupTable[c.NodeDeviceLinks.First().NodeId].NodeType;
                }
            });

            return composedDevices;
        }

        /// <summary>
        /// Collects the nodes embedded in the DTOs and delegates to the node-list overload.
        /// </summary>
        public static IEnumerable<ComposedDevice> RestoreNodesAndNodeNamesUsing(
            this IList<ComposedDevice> composedDevices,
            IEnumerable<ComposedDeviceDto> composedDeviceDtos)
        {
            // Nodes from every DTO are flattened and deduplicated by id before mapping, so the
            // dictionary built in the delegate gets unique keys.
            var nodes = composedDeviceDtos.SelectMany(d => d.Nodes.EmptyListIfNull()).Distinct(n => n.Id).MapToNodes().ToList();

            return composedDevices.RestoreNodesAndNodeNamesUsing(nodes);
        }


        /// <summary>
        /// Same node collection as the DTO overload above, but it only restores node types.
        /// </summary>
        public static IEnumerable<ComposedDeviceWithNodeNameAndType> AttachNodeTypes(
            this IList<ComposedDeviceWithNodeNameAndType> composedDevices,
            IEnumerable<ComposedDeviceDto> composedDeviceDtos)
        {
            var nodes = composedDeviceDtos.SelectMany(d => d.Nodes.EmptyListIfNull()).Distinct(n => n.Id).MapToNodes().ToList();

            return composedDevices.RestoreNodeTypesUsing(nodes);
        }

        /// <summary>
        /// Clones each device into a new list, filled right away. Changes to the result do not
        /// affect the source items, as far as GetClone copies them.
        /// </summary>
        public static IEnumerable<ComposedDevice> GetClonedComposedDevices(this IEnumerable<ComposedDevice> composedDevices)
        {
            var result = new List<ComposedDevice>();

            composedDevices.ForEach(d =>
            {
                result.Add(d.GetClone());
            });

            return result;
        }
    }
}
