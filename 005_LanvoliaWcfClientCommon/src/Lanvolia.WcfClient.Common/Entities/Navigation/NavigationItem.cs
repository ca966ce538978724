/*
 * Wraps one object of several kinds as a uniform navigation entry: a node, device group,
 * predecessor, successor, comparable, comparable group or parts list. Each constructor copies an
 * id, a display name, an image key, a Type tag and the object itself. Only the Node and PartsList
 * constructors set NodeId. Id and ParentId stay at zero, so the caller must set them, as
 * NavigationItemList does.
 */
using Lanvolia.Common;
using Lanvolia.Common.Extensions;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices.PredecessorAndSuccesor;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Enums;
using System;

namespace Lanvolia.WcfClient.Common.Entities.Navigation
{
	public class NavigationItem
	{
		public NavigationItem(Node node)
		{
			OriginalItemId = node.Id;
			NodeId = node.Id;
			// Without a chapter path, the name is the node's name path. Otherwise the chapter path
			// is turned into a multilanguage string and joined to the name path with a three-space
			// separator.
			Name = string.
				IsNullOrEmpty(node.NodeChapterNumberPath) 
					? node.NodeNamePath 
					: node.NodeChapterNumberPath.AsMultilanguageString().Concat(node.NodeNamePath, "   ");
			ImageKey = node.ImageKey;
			Type = typeof(Node);
			OriginalItem = node;
		}

		public NavigationItem(ComposedDevice deviceGroup)
		{
			// This changes the caller's device object itself, not only the navigation entry.
			deviceGroup.KindOfDevice = KindOfDevice.DeviceGroup;
			OriginalItemId = deviceGroup.Id;
			Name = deviceGroup.Text;
			ImageKey = deviceGroup.ImageKey;
			Type = typeof(ComposedDevice);
			OriginalItem = deviceGroup;
		}

		public NavigationItem(Predecessor predecessor)
		{
			// Predecessor, successor and comparable entries take their id from the wrapped Device,
			// so Device must not be null.
			OriginalItemId = predecessor.Device.Id;
			Name = predecessor.Text;
			ImageKey = predecessor.ImageKey;
			Type = typeof(Predecessor);
			OriginalItem = predecessor;
		}

		public NavigationItem(Successor successor)
		{
			OriginalItemId = successor.Device.Id;
			Name = successor.Text;
			ImageKey = successor.ImageKey;
			Type = typeof(Predecessor);
			OriginalItem = successor;
		}

		public NavigationItem(DeviceComparable comparable)
		{
			OriginalItemId = comparable.Device.Id;
			Name = comparable.Device.Text;
			// Uses a fixed image key when the comparable has none.
			ImageKey = comparable.ImageKey ?? "DeviceCompareable";
			Type = typeof(DeviceComparableGroup);
			OriginalItem = comparable;
		}

		public NavigationItem(DeviceComparableGroupWithComparables group)
		{
			OriginalItemId = group.Id;
			Name = group.ComparableGroupName;
			ImageKey = group.ImageKey;
			Type = typeof(DeviceComparableGroupWithComparables);
			OriginalItem = group;
		}

		public NavigationItem(PartsList partsList)
		{
			OriginalItemId = partsList.Id;
			NodeId = partsList.NodeId;
			Name = partsList.NodeNamePath.Concat((partsList.PartsListName + " | " + partsList.ProjectNumber).AsMultilanguageString(), " | ");
			ImageKey = "PartslistType" + partsList.PartsListType;
			Type = typeof(PartsList);
			OriginalItem = partsList;
		}

		public NavigationItem()
		{
		}

		public int? NodeId { get; set; }
		public int Id { get; set; }
		public string ImageKey { get; set; }
		public MultilanguageString Name { get; set; }
		public Object OriginalItem { get; set; }
		public int? OriginalItemId { get; set; }
		public int ParentId { get; set; }
		public Type Type { get; set; }
	}
}
