/*
 * Flattens node or device relations into a list of NavigationItems that encodes a tree through Id
 * and ParentId. Each item gets a sequential Id starting at 0. ParentId is a negative constant that
 * marks the group of the source collection, so item ids never clash with group markers. Items are
 * added group by group in a fixed order. Only comparables point to a real item, namely their group
 * entry.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Common.Entities.Devices.PredecessorAndSuccesor;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Extensions;

namespace Lanvolia.WcfClient.Common.Entities.Navigation
{
	public class NavigationItemList : List<NavigationItem>
	{
		public NavigationItemList()
		{
		}

		public NavigationItemList(NodeRelations relations)
		{
			// Holds the next free Id. The post-increments hand out 0, 1, 2 and so on across all
			// groups.
			var maxIdInList = 0;

            // Only nodes whose type passes IsProjectItem are listed, all under group -7.
            foreach (var usedInProject in relations.UsedInProjects.Where(n => n.NodeType.IsProjectItem()))
		    {
                var entry = new NavigationItem(usedInProject)
                    {
                        Id = maxIdInList++,
                        ParentId = -7
                    };
                Add(entry);
            }	   
		}

		public NavigationItemList(Devices.DeviceRelations relations)
		{
			var maxIdInList = 0;

			// Each collection is filtered by node type first: MFL items go under -1, project items
			// under -7 and pool items under -8.
			foreach (var linkedInMfl in relations.ApprovedInMfls.Where(n => n.NodeType.IsMflItem()))
			{
				var entry = new NavigationItem(linkedInMfl)
				{
					Id = maxIdInList++,
					ParentId = -1
				};
				Add(entry);
			}

			foreach (var projectSection in relations.ApprovedInProjects.Where(n => n.NodeType.IsProjectItem()))
            {
                var child = new NavigationItem(projectSection)
                {
                    Id = maxIdInList++,
                    ParentId = -7
                };
                Add(child);
            }

            foreach (var pool in relations.LinkedInChapters.Where(n => n.NodeType.IsPoolItem()))
            {
                var child = new NavigationItem(pool)
                {
                    Id = maxIdInList++,
                    ParentId = -8
                };
                Add(child);
            }

		    foreach (Predecessor predecessor in relations.Predecessors)
		    {
				var file = new NavigationItem(predecessor)
				{
					Id = maxIdInList++,
					ParentId = -2
				};
			    Add(file);
		    }

			foreach (Successor successor in relations.Successors)
			{
				var file = new NavigationItem(successor)
				{
					Id = maxIdInList++,
					ParentId = -3
				};
				Add(file);
			}

			foreach (var comparableGroup in relations.Compareables)
			{
                var child = new NavigationItem(comparableGroup)
				{
					Id = maxIdInList++,
					ParentId = -4
				};
				Add(child);
				// maxIdInList was just post-incremented, so minus one is the group's own Id.
				// Example: with two items already added, the group gets Id 2 and its two
				// comparables get Ids 3 and 4 with ParentId 2.
				var parentId = maxIdInList - 1;
				foreach (var comp in comparableGroup.Comparables)
				{
					var file = new NavigationItem(comp)
					{
						Id = maxIdInList++,
						ParentId = parentId
					};
					Add(file);
				}
			}

			foreach (var partsList in relations.PartsLists)
			{
				// Valid parts lists are listed first under -5, then a second pass lists the rest
				// under -6. A null IsValid counts as not valid.
				if (partsList.IsValid.GetValueOrDefault())
				{
					var child = new NavigationItem(partsList)
						{
							Id = maxIdInList++, 
							ParentId = -5
						};
					Add(child);
				}
			}

			foreach (var partsList in relations.PartsLists)
			{
                if (!partsList.IsValid.GetValueOrDefault())
                {
                    var child = new NavigationItem(partsList)
                        {
                            Id = maxIdInList++,
                            ParentId = -6
                        };
                    Add(child);
                }
			}

            foreach (var parent in relations.DeviceGroups)
            {
                var child = new NavigationItem(parent)
                {
                    Id = maxIdInList++,
                    ParentId = -9
                };
                Add(child);
            }
        }
	}
}
