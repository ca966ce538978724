/*
 * Tree node of several kinds whose place is set by NodeType and ParentId, with audit fields,
 * permissions and inherited settings. AllowedChildNodeTypes is a static rule table from a parent
 * type to the child types it accepts. IsChildTypeAllowed applies that table to this node's type
 * before an insert. Display members derive from NodeName, NodeType and NodeStatus, and cloning
 * goes through the static AutoMapper configuration.
 */
using AutoMapper;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Helpers;
using Lanvolia.WcfClient.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lanvolia.WcfClient.Common.Entities.Nodes
{
	public class Node : IBaseItemHierarchically
	{

		public bool AllowAddApprovedDevices { get; set; }
		public bool AllowAddRequestNewDevices { get; set; }
		public bool AllowAssignmentToCae { get; set; }
		public bool IsUnderContract { get; set; }
		public DateTime DateCreated { get; set; }
		public string UserNameCreated { get; set; }
		public DateTime DateUpdated { get; set; }
		public string UserNameUpdated { get; set; }
		public int? DefaultDevicePropertyDefinitionId { get; set; }
		public int? InheritedDefaultDevicePropertyDefinitionId { get; set; }
		public DateTime? OrderedAt { get; set; }
		public DateTime? InheritedOrderedAt { get; set; }
		public MultilanguageString Description { get; set; }
		public string FormatedNodeChapterNumberPath { get { return NodeChapterNumberPath; } }
		public bool HasNodeData { get; set; }
		public int? Id { get; set; }
		public bool IsHidden { get; set; }
		public bool IsVisibleToAllUsers { get; set; }
		public int? NodeChapterNumber { get; set; }
		public string NodeChapterNumberPath { get; set; }
		public byte[] NodeData { get; set; }
		public MultilanguageString NodeName { get; set; }
		public MultilanguageString NodeNamePath { get; set; }
		public string EquipmentNumber { get; set; }
		public MultilanguageString NodeNameWithChapterNumber
		{
			get
			{
				// Builds a new string from NodeName's Xml(), so NodeName must not be null. Only
				// PoolFolder nodes with a chapter number have each language rewritten, with the
				// number padded to at least two digits. For example, chapter 3 and name Pumps give
				// "03 - Pumps", while chapter 123 stays "123 - Pumps".
				var result = new MultilanguageString(NodeName.Xml());
				if (NodeType == NodeType.PoolFolder)
				{
					if (NodeChapterNumber != null)
					{
						// do it for every language
						foreach (var language in NodeName.Translations.Keys)
						{
							result[language] = $"{NodeChapterNumber.Value:00} - {NodeName.GetString(language)}";
						}
					}
				}
				return result;
			}
		}
		public IList<NodePermissionFunction> NodePermissionsForCurrentUser { get; set; }
		public NodeStatus NodeStatus { get; set; }
		public NodeType NodeType { get; set; }
		public int? ParentId { get; set; }
		public object Tag { get; set; }
		public string Text
		{
			get { return CommonMultilanguageStringConverter.ToString(NodeName); }
		}
		public string ImageKey
		{
			get
			{
				// Only Mfl nodes add a status suffix, and only when the status is not Undefined,
				// giving "NodeTypeMfl_" plus the status name. Every other type gives "NodeType"
				// plus its type name.
				if (NodeType == NodeType.Mfl)
				{
                    return "NodeType" + NodeType + (NodeStatus == NodeStatus.Undefined ?  string.Empty : "_" + NodeStatus);
                }

				return "NodeType" + NodeType;
			}
		}

		/// <summary>
		/// Returns a new array on each call. Mfl, ManufacturerDevicesList and any type not listed
		/// return an empty array, so such nodes accept no children. PoolFolder and
		/// ManufacturerFolder can nest inside themselves, and ProjectEquNo accepts ProjectEquNo and
		/// ProjectSubsystem.
		/// </summary>
		public static NodeType[] AllowedChildNodeTypes(NodeType nodeType)
		{
			switch (nodeType)
			{
				case NodeType.Root:
					return new[]
				{
					NodeType.Oem, NodeType.ManufacturersOem
				};
				case NodeType.Oem:
					return new[]
					{
						NodeType.PoolRoot, NodeType.MflRoot, NodeType.ProjectRoot
					};
				case NodeType.PoolRoot:
					return new[]
					{
						NodeType.PoolSection
					};
				case NodeType.PoolSection:
					return new[]
					{
						NodeType.PoolFolder
					};
				case NodeType.PoolFolder:
					return new[]
					{
						NodeType.PoolFolder
					};
				case NodeType.MflRoot:
				case NodeType.MflFolder:
				case NodeType.MflPlant:
					return new[]
					{
						NodeType.MflFolder, NodeType.Mfl, NodeType.MflPlant
					};
				case NodeType.Mfl:
					return new NodeType[0];
				case NodeType.ProjectRoot:
				case NodeType.ProjectFolder:
				case NodeType.ProjectPlant:
				case NodeType.ProjectContract:
				case NodeType.Project:
				case NodeType.ProjectSubSection:
					return new[]
					{
						NodeType.Project, NodeType.ProjectFolder, NodeType.ProjectEquNo, NodeType.ProjectPlant, NodeType.ProjectContract, NodeType.ProjectSubSection
					};
				case NodeType.ProjectEquNo:
					return new[]
					{
						NodeType.ProjectEquNo, NodeType.ProjectSubsystem
					};
				case NodeType.ManufacturersOem:
					return new[]
					{
						NodeType.ManufacturerRoot
					};
				case NodeType.ManufacturerRoot:
					return new[]
					{
						NodeType.ManufacturerFolder,
						NodeType.ManufacturerDevicesList
					};
				case NodeType.ManufacturerFolder:
					return new[]
					{
						NodeType.ManufacturerFolder,
						NodeType.ManufacturerDevicesList
					};
				case NodeType.ManufacturerDevicesList:
					return new NodeType[0];
				default:
					return new NodeType[0];
			}
		}

		/// <summary>
		/// Defaults to 1 on each new Node, unlike the nullable field on PartsListItem.
		/// </summary>
		public int MultiplierForPartsLists { get; set; } = 1;

		/// <summary>
		/// Looks up the table for this node's current NodeType, so the answer changes if NodeType
		/// changes.
		/// </summary>
		public bool IsChildTypeAllowed(NodeType nodeTypeOfItemToInsert)
		{
			return AllowedChildNodeTypes(NodeType).Contains(nodeTypeOfItemToInsert);
		}

		/// <summary>
		/// Copies into an existing target through AutoMapper; GetClone creates a new Node the same
		/// way.
		/// </summary>
		public void CloneTo(Node target)
		{
			Mapper.Map(this, target);
		}

		public Node GetClone()
		{
			var clonedData = Mapper.Map<Node>(this);
			return clonedData;
		}
	}
}
