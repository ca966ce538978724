/*
 * Classifies NodeType values into the Mfl, Pool, Project and Manufacturer families using four
 * static membership lists, and derives related answers from them: whether two types share a
 * family, whether a type is a root or OEM node, which NodeDeviceLinkType a family maps to, and
 * fresh lists of one family plus Oem. The membership lists are only read, and Oem itself belongs
 * to none of them.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Extensions
{
    public static class NodeTypeExtensions
    {
        /// <summary>
        /// True when both types fall into the same family, e.g. MflFolder and Mfl gives true while
        /// MflRoot and PoolRoot gives false; types in no family, such as Oem or Root, never match
        /// anything, even themselves.
        /// </summary>
        public static bool IsEqualToRootType(this NodeType nodeType, NodeType targetNodeType)
        {
            return (nodeType.IsMflItem() && targetNodeType.IsMflItem()) || (nodeType.IsManufacturerItem() && targetNodeType.IsManufacturerItem()) || (nodeType.IsPoolItem() && targetNodeType.IsPoolItem()) || (nodeType.IsProjectItem() && targetNodeType.IsProjectItem());
        }

        public static bool IsMflItem(this NodeType nodeType)
        {
            return AllMflItems.Contains(nodeType);
        }

        public static bool IsPoolItem(this NodeType nodeType)
        {
            return AllPoolItems.Contains(nodeType);
        }

        public static bool IsProjectItem(this NodeType nodeType)
        {
            return AllProjectItems.Contains(nodeType);
        }

        public static bool IsManufacturerItem(this NodeType nodeType)
        {
            return AllManufacturerItems.Contains(nodeType);
        }

        /// <summary>
        /// Hard-coded list kept apart from the family lists: Root and Oem are in no family, while
        /// the other five are members of the Pool, Mfl, Project and Manufacturer families.
        /// </summary>
        public static bool IsRootOrOemItem(this NodeType nodeType)
        {
            switch (nodeType)
            {
                case NodeType.Root:
                case NodeType.Oem:
                case NodeType.PoolRoot:
                case NodeType.MflRoot:
                case NodeType.ProjectRoot:
                case NodeType.ManufacturersOem:
                case NodeType.ManufacturerRoot:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a new list on each call with Oem first, so callers may modify the result without
        /// touching AllProjectItems.
        /// </summary>
        public static List<NodeType> GetAllProjectAndOemItems()
        {
            var allProjectAndOemItems = new List<NodeType> { NodeType.Oem };
            allProjectAndOemItems.AddRange(AllProjectItems);
            return allProjectAndOemItems;
        }

        public static List<NodeType> GetAllPoolAndOemItems()
        {
            var allPoolAndOemItems = new List<NodeType> { NodeType.Oem };
            allPoolAndOemItems.AddRange(AllPoolItems);
            return allPoolAndOemItems;
        }

        public static List<NodeType> GetAllMflAndOemItems()
        {
            var allMflAndOemItems = new List<NodeType> { NodeType.Oem };
            allMflAndOemItems.AddRange(AllMflItems);
            return allMflAndOemItems;
        }

        /// <summary>
        /// Mfl and Manufacturer families both map to MflLink, Project maps to SpecialApproved, and
        /// Pool or any other type, e.g. Oem, falls through to Undefined; the order of checks does
        /// not matter because the families do not overlap.
        /// </summary>
        public static NodeDeviceLinkType ToNodeDeviceLinkType(this NodeType nodeType)
        {
            if (nodeType.IsMflItem())
            {
                return NodeDeviceLinkType.MflLink;
            }
            if (nodeType.IsManufacturerItem())
            {
                return NodeDeviceLinkType.MflLink;
            }
            if (nodeType.IsProjectItem())
            {
                return NodeDeviceLinkType.SpecialApproved;
            }
            return NodeDeviceLinkType.Undefined;
        }

        /// <summary>
        /// Family membership lists read by IsMflItem and the other family checks via Contains, so
        /// each lookup is a linear scan.
        /// </summary>
        private static readonly List<NodeType> AllMflItems = new List<NodeType>
        {
            NodeType.MflRoot,
            NodeType.MflFolder,
            NodeType.MflPlant,
            NodeType.Mfl
        };

        private static readonly List<NodeType> AllPoolItems = new List<NodeType>
        {
            NodeType.PoolRoot,
            NodeType.PoolFolder,
            NodeType.PoolSection
        };

        /// <summary>
        /// Project family; IsProjectItem and GetAllProjectAndOemItems both draw on it.
        /// </summary>
        private static readonly List<NodeType> AllProjectItems = new List<NodeType>
        {
            NodeType.ProjectRoot,
            NodeType.Project,
            NodeType.ProjectContract,
            NodeType.ProjectEquNo,
            NodeType.ProjectFolder,
            NodeType.ProjectPlant,
            NodeType.ProjectFolder,
            NodeType.ProjectSubSection,
            NodeType.ProjectSubsystem
        };

        private static readonly List<NodeType> AllManufacturerItems = new List<NodeType>
        {
            NodeType.ManufacturersOem,
            NodeType.ManufacturerRoot,
            NodeType.ManufacturerFolder,
            NodeType.ManufacturerDevicesList
        };
    }
}
