// Stand-in of the Lanvolia server: IWcfNodeService over the in-memory Store; calls belong to the Session's user.
// GetBqfExportForNode writes no BQF file (no served package writes one): a plain text of the RTF data of the node and the nodes beneath it, each beneath its path.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Xml.Linq;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfNodeService : IWcfNodeService
    {
        public NodeResponseDto CopyNodeWithChildren(int nodeId, int toParentNodeId) => new NodeResponseDto { Nodes = Copy(Node(nodeId), Target(nodeId, toParentNodeId), true) };

        public NodeResponseDto CopyNodeWithoutChildrenButNodeDeviceLinks(int nodeId, int toParentNodeId) => new NodeResponseDto { Nodes = Copy(Node(nodeId), Target(nodeId, toParentNodeId), false) };

        public void DeleteNode(NodeDto node)
        {
            Require(node.Id.Value, NodePermissionFunctionEnum.DeleteNode);
            NodeUsageDto usage = Usage(node.Id.Value);
            if (!(usage.HasAnyChildren || usage.UsedInAnyPartsList || usage.UsedInAnyDeviceList || usage.UsedInAnyToken)
                && (usage.UsedInAnyNodeDeviceLink || usage.UsedInAnyNodeNodeLink || usage.UsedInAnyNodeDocumentLink || usage.UsedInAnyLogbook))
            {
                throw new FaultException<NodeIsStillInUseButCanBeDeletedFault>(new NodeIsStillInUseButCanBeDeletedFault { NodeId = node.Id.Value, NodeUsage = usage }, "NodeIsStillInUseButCanBeDeletedException");
            }

            EnforceDeleteNode(node);
        }

        public void DeleteNodeDataForNodeId(int nodeId) => SaveNodeDataForNodeId(nodeId, null);

        public void DeleteNodeDeviceLink(NodeDeviceLinkDto dto) => Store.Delete(dto);

        public void DeleteNodeDeviceLinks(IList<NodeDeviceLinkDto> nodeDeviceLinks) => Store.DeleteAll(nodeDeviceLinks);

        public void DeleteNodeNodeLink(IList<NodeNodeLinkDto> dto) => Store.DeleteAll(dto);

        public byte[] GetBqfExportForNode(int nodeId)
        {
            var withData = new[] { Node(nodeId) }.Concat(Descendants(nodeId)).Where(n => n.NodeData != null);
            return Encoding.UTF8.GetBytes(string.Join("\r\n\r\n", withData.Select(n => InLanguage(n.NodeNamePath, Session.DataLanguage) + "\r\n" + Encoding.UTF8.GetString(n.NodeData))));
        }

        public NodeHistoryActionsDto GetAllHistoryActionsForNode(int nodeId) => GetFilteredHistoryActionsForNode(nodeId, new NodeHistoryActionsFilterDto());

        public NodeHistoryActionsDto GetFilteredHistoryActionsForNode(int nodeId, NodeHistoryActionsFilterDto nodeHistoryActionsFilter)
        {
            Func<IList<int>, int?, bool> wanted = (ids, id) => ids == null || ids.Count == 0 || (id != null && ids.Contains(id.Value));
            var links = Store.Log.Where(c => c.Type == typeof(NodeDeviceLinkDto)).Select(c => new { c, Link = c.As<NodeDeviceLinkDto>() })
                .Where(x => x.Link.NodeId == nodeId && wanted(nodeHistoryActionsFilter.DeviceIds, x.Link.DeviceId));
            var approvals = Store.Log.Where(c => c.Type == typeof(UniversalApprovalDto)).Select(c => new { c, Approval = c.As<UniversalApprovalDto>() })
                .Where(x => x.Approval.ApprovedInNodeId == nodeId && wanted(nodeHistoryActionsFilter.UniversalApprovalIds, x.Approval.Id));
            return new NodeHistoryActionsDto
            {
                NodeDeviceLinkHistoryActions = links.Select(x => new NodeDeviceLinkHistoryActionEntryDto
                {
                    ChangeLogChangeState = x.c.State, ChangeLogCreatedAt = x.c.At, ChangeLogDateCreated = x.c.At, ChangeLogDateUpdated = x.c.At, ChangeLogUserNameUpdated = x.c.UserName, DeviceId = x.Link.DeviceId,
                    ComposedDevice = Store.Get<DeviceDto>(x.Link.DeviceId) == null ? null : WcfDeviceService.Composed(Store.Get<DeviceDto>(x.Link.DeviceId)),
                }).ToList(),
                UniversalApprovalHistoryActions = approvals.Select(x => new UniversalApprovalHistoryActionEntryDto
                {
                    ChangeLogChangeState = x.c.State, ChangeLogCreatedAt = x.c.At, ChangeLogDateCreated = x.Approval.DateCreated, ChangeLogDateUpdated = x.c.At, ChangeLogUserNameUpdated = x.c.UserName, UniversalApproval = x.Approval,
                }).ToList(),
            };
        }

        public IList<NodeNodeLinkDto> GetMflNodeNodeLinksForNodeId(int nodeId) => Store.All<NodeNodeLinkDto>().Where(l => l.SourceNodeId == nodeId || l.TargetNodeId == nodeId).ToList();

        public NodeDto GetNodeIncludingNodeDataById(int nodeId) => WithRights(Node(nodeId));

        public NodeResponseDto GetNodeListById(NodeRequestDto request)
        {
            List<NodeDto> nodes = request.NodeIds == null || request.NodeIds.Count == 0
                ? Store.All<NodeDto>().Where(n => n.ParentId == null).ToList()
                : request.NodeIds.Select(Node).ToList();
            if (request.IncludeChildNodes || request.OnlyDirectChildren)
            {
                nodes = nodes.Concat(nodes.SelectMany(n => request.OnlyDirectChildren ? Children(n.Id.Value) : Descendants(n.Id.Value))).Distinct().ToList();
            }

            return new NodeResponseDto { Nodes = nodes.Where(n => request.Types == null || request.Types.Count == 0 || request.Types.Contains(n.NodeType)).Select(WithRights).ToList() };
        }

        public NodeRelationResponseDto GetNodeRelations(NodeRelationRequestDto request)
        {
            var projects = Store.All<NodeNodeLinkDto>().Where(l => l.TargetNodeId == request.NodeId).Select(l => Store.Get<NodeDto>(l.SourceNodeId)).Where(n => n != null);
            return new NodeRelationResponseDto { UsedInProjects = request.RequestUsedInProjects ? projects.ToList() : new List<NodeDto>() };
        }

        public NodeDto MoveNode(int nodeId, int toParentNodeId)
        {
            NodeDto node = Node(nodeId);
            node.ParentId = Target(nodeId, toParentNodeId);
            return SaveNode(node);
        }

        public NodeDto SaveNode(NodeDto dto)
        {
            if (dto.Id == null ? dto.ParentId != null : Store.Get<NodeDto>(dto.Id) != null)
            {
                Require(dto.Id ?? dto.ParentId.Value, dto.Id == null ? NodePermissionFunctionEnum.AddNode : NodePermissionFunctionEnum.UpdateNode);
            }

            NodeDto parent = dto.ParentId == null ? null : Node(dto.ParentId.Value);
            dto.NodeNamePath = parent == null ? dto.NodeName : PathOf(parent.NodeNamePath, dto.NodeName);
            dto.DateCreated = dto.Id == null ? DateTime.Now : dto.DateCreated;
            dto.UserNameCreated = dto.UserNameCreated ?? Session.Current.User.UserName;
            dto.DateUpdated = DateTime.Now;
            dto.UserNameUpdated = Session.Current.User.UserName;
            return WithRights(Store.Save(dto));
        }

        public void SaveNodeDataForNodeId(int nodeId, byte[] nodeData)
        {
            NodeDto node = Node(nodeId);
            node.NodeData = nodeData;
            node.HasNodeData = nodeData != null;
        }

        public List<NodeDeviceLinkDto> SaveNodeDeviceLinks(List<NodeDeviceLinkDto> dtoList) => Store.SaveAll(dtoList);

        public NodeNodeLinkDto SaveNodeNodeLink(NodeNodeLinkDto dto) => Store.Save(dto);

        public void EnforceDeleteNode(NodeDto dto)
        {
            Require(dto.Id.Value, NodePermissionFunctionEnum.DeleteNode);
            NodeUsageDto usage = Usage(dto.Id.Value);
            if (usage.HasAnyChildren || usage.UsedInAnyPartsList || usage.UsedInAnyDeviceList || usage.UsedInAnyToken)
            {
                throw new FaultException<NodeIsStillInUseAndCannotBeDeletedFault>(new NodeIsStillInUseAndCannotBeDeletedFault { NodeId = dto.Id.Value, NodeUsage = usage }, "NodeIsStillInUseAndCannotBeDeletedException");
            }

            // What only refers to the node goes with it: its device and node links, documents and logbook entries.
            Store.Where<NodeDeviceLinkDto>(("NodeId", dto.Id)).ForEach(Store.Delete);
            Store.All<NodeNodeLinkDto>().Where(l => l.SourceNodeId == dto.Id || l.TargetNodeId == dto.Id).ToList().ForEach(Store.Delete);
            WcfDocumentUploadService.RemoveFrom<NodeDocumentDto>("Node", dto.Id.Value);
            Store.Where<LogbookLink>(("NodeId", dto.Id)).ForEach(l => new WcfLogbookService().DeleteLogbookEntry(Store.Get<LogbookEntryDto>(l.Id)));
            Store.Delete<NodeDto>(dto.Id);
        }

        private static NodeUsageDto Usage(int nodeId)
        {
            return new NodeUsageDto
            {
                HasAnyChildren = Children(nodeId).Any(),
                UsedInAnyNodeDeviceLink = Store.Where<NodeDeviceLinkDto>(("NodeId", nodeId)).Any(),
                UsedInAnyPartsList = Store.Where<PartsListDto>(("NodeId", nodeId)).Any(),
                UsedInAnyDeviceList = Store.Where<DeviceListDto>(("NodeId", nodeId)).Any(),
                UsedInAnyToken = Store.Where<TokenDto>(("NodeId", nodeId)).Any(),
                UsedInAnyNodeNodeLink = Store.All<NodeNodeLinkDto>().Any(l => l.SourceNodeId == nodeId || l.TargetNodeId == nodeId),
                UsedInAnyNodeDocumentLink = WcfDocumentUploadService.Of<NodeDocumentDto>("Node", nodeId).Any(),
                UsedInAnyLogbook = Store.Where<LogbookLink>(("NodeId", nodeId)).Any(),
                UsedInAnyInProcessTask = Store.All<TaskDto>().Any(t => (t.TaskStatus == TaskStatusEnum.InProcessRecipient || t.TaskStatus == TaskStatusEnum.InProcessSender) && (Equals(Store.ValueOf(t, "NodeId"), nodeId) || Equals(Store.ValueOf(t, "RequestedNodeId"), nodeId))),
            };
        }

        public SelectNodeResponseDto GetNodesForCae(int beneathNodeId) => Select(beneathNodeId, CadNodes);

        public SelectNodeResponseDto GetNodesForCreateProjectTask(int beneathNodeId) => Select(beneathNodeId, Projects);

        public SelectNodeResponseDto GetNodesForEditProjectTask(int beneathNodeId) => Select(beneathNodeId, Projects);

        public SelectNodeResponseDto GetNodesForCreateMflTask(int beneathNodeId) => Select(beneathNodeId, Mfls);

        public SelectNodeResponseDto GetNodesForEditMflTask(int beneathNodeId) => Select(beneathNodeId, Mfls);

        public SelectNodeResponseDto GetNodesForRequestDeviceTask(int beneathNodeId) => Select(beneathNodeId, CadNodes);

        public SelectNodeResponseDto GetNodesForRequestNodePermissionTask(int beneathNodeId) => Select(beneathNodeId);

        public SelectNodeResponseDto GetNodesForReportApprovedDevices(int beneathNodeId) => Select(beneathNodeId);

        public SelectNodeResponseDto GetNodesForReportDevicesUsedAtPartslists(int beneathNodeId) => Select(beneathNodeId);

        public SelectNodeResponseDto GetNodesForTaskViewNodesFilter(int beneathNodeId) => Select(beneathNodeId);

        public SelectNodeResponseDto GetNodesForNodeSelectionInUniversalApprovalMaskingTest(int beneathNodeId) => Select(beneathNodeId);

        public SelectNodeResponseDto GetNodesForAddingNodeToFavorites(int beneathNodeId) => Select(beneathNodeId);

        public SelectNodeResponseDto GetNodesForAddingNodeToLinkedNodes(int beneathNodeId) => Select(beneathNodeId);

        public SelectNodeResponseDto GetNodesForNodeSelectionInCadPlugins(int beneathNodeId) => Select(beneathNodeId, CadNodes);

        public SelectNodeResponseDto GetNodesForOemSelection() => Select(Store.All<NodeDto>().Where(n => n.NodeType == NodeTypeEnum.Root).Select(n => n.Id.Value).FirstOrDefault(), NodeTypeEnum.Oem);

        public SelectNodeResponseDto GetNodesForChapterFilterAtApprovedDevices(int beneathNodeId) => Select(beneathNodeId);

        public SelectNodeResponseDto GetNodesForReportRejectedDevices(int beneathNodeId) => Select(beneathNodeId);

        public SelectNodeResponseDto GetNodesForReportPartsListStatisticsPerNode(int beneathNodeId) => Select(beneathNodeId);

        public SelectNodeResponseDto GetNodesForReportNumberOfApprovals(int beneathNodeId) => Select(beneathNodeId);

        public SelectNodeResponseDto GetNodesForReportMissingDocuments(int beneathNodeId) => Select(beneathNodeId);

        public SelectNodeResponseDto GetNodesForReportMflApprovementHistory(int beneathNodeId) => Select(beneathNodeId);

        public SelectNodeResponseDto GetNodesForReportLockedDevices(int beneathNodeId) => Select(beneathNodeId);

        public SelectNodeResponseDto GetNodesForReportExportAllPartsListItems(int beneathNodeId) => Select(beneathNodeId);

        public SelectNodeResponseDto GetNodesForReportDuplicateManufacturersOrderNumbers(int beneathNodeId) => Select(beneathNodeId);

        public SelectNodeResponseDto GetNodesForReportDevicesWithoutProjectOrMflLink(int beneathNodeId) => Select(beneathNodeId);

        public SelectNodeResponseDto GetNodesForReportDevicesWithoutChapterLink(int beneathNodeId) => Select(beneathNodeId);

        public NodesImporterResultDto ImportNodes(string fileName, byte[] fileData, int parentNodeId)
        {
            // Each row is a node beneath the parent node, linked to the MFLs it names by id (an id that is no MFL is named back).
            List<Dictionary<string, string>> rows = Workbooks.Read(fileData);
            var result = new NodesImporterResultDto { NumberOfImportEntries = rows.Count, InvalidNodesTemplate = rows.Any(r => ImportColumns.Any(c => !r.ContainsKey(c))) };
            result.InvalidNodeTypesWereUsed = !result.InvalidNodesTemplate && rows.Any(r => !Enum.TryParse(r["NodeType"], true, out NodeTypeEnum type) || !Enum.IsDefined(typeof(NodeTypeEnum), type) || type == NodeTypeEnum.Undefined);
            if (result.InvalidNodesTemplate || result.InvalidNodeTypesWereUsed)
            {
                return result;
            }

            foreach (Dictionary<string, string> row in rows)
            {
                NodeDto node = SaveNode(new NodeDto { ParentId = parentNodeId, NodeName = Multilanguage(row["NodeName"]), NodeType = (NodeTypeEnum)Enum.Parse(typeof(NodeTypeEnum), row["NodeType"], true), Description = Multilanguage(row["Description"]), EquipmentNumber = row["EquipmentNumber"] });
                var mfls = row["MflIds"].Split(';').Where(i => i.Trim() != string.Empty).Select(int.Parse).ToLookup(i => Mfls.Contains(Store.Get<NodeDto>(i)?.NodeType ?? NodeTypeEnum.Undefined));
                mfls[true].ToList().ForEach(i => SaveNodeNodeLink(new NodeNodeLinkDto { SourceNodeId = node.Id.Value, SourceNodeName = node.NodeName, TargetNodeId = i, TargetNodeName = Store.Get<NodeDto>(i).NodeName, LinkType = NodeNodeLinkTypeEnum.ProjectMfl, LinkStatus = NodeNodeLinkStatusEnum.MflLinkAdditive }));
                result.ImportedNodes.Add(new ImportedNodeResultDto { Node = node, UnknownMflIds = mfls[false].ToList() });
            }

            return result;
        }

        public byte[] DownloadNodesImportTemplate() => Workbooks.Write("Nodes", ImportColumns, new List<IList<object>>());

        /// <summary>The columns of the node import: the node's name, type (by its name), description and equipment number, and the ids of the MFLs it is linked to.</summary>
        private static readonly string[] ImportColumns = { "NodeName", "NodeType", "Description", "EquipmentNumber", "MflIds" };

        /// <summary>The node; an unknown one answers as the server does for a node the user may not read.</summary>
        internal static NodeDto Node(int nodeId) => Store.Get<NodeDto>(nodeId) ?? throw Missing(nodeId, NodePermissionFunctionEnum.ReadNode);

        /// <summary>Fails with NodePermissionDoesNotExistFault unless the calling user has the function at the node.</summary>
        internal static void Require(int nodeId, NodePermissionFunctionEnum function)
        {
            if (!WcfPermissionService.NodeFunctionsOf(Session.Current, Node(nodeId).Id.Value).Contains(function))
            {
                throw Missing(nodeId, function);
            }
        }

        private static FaultException<NodePermissionDoesNotExistFault> Missing(int nodeId, NodePermissionFunctionEnum function)
        {
            var fault = new NodePermissionDoesNotExistFault { NodeId = nodeId, UserId = Session.Current.User.Id.Value, NodePermissionFunction = function };
            return new FaultException<NodePermissionDoesNotExistFault>(fault, "NodePermissionDoesNotExistException");
        }

        internal static IEnumerable<NodeDto> Children(int nodeId) => Store.All<NodeDto>().Where(n => n.ParentId == nodeId);

        internal static IEnumerable<NodeDto> Descendants(int nodeId) => Children(nodeId).SelectMany(c => new[] { c }.Concat(Descendants(c.Id.Value))).ToList();

        private static readonly NodeTypeEnum[] Projects = { NodeTypeEnum.Project, NodeTypeEnum.ProjectPlant, NodeTypeEnum.ProjectContract, NodeTypeEnum.ProjectSubSection, NodeTypeEnum.ProjectSubsystem };

        private static readonly NodeTypeEnum[] Mfls = { NodeTypeEnum.Mfl, NodeTypeEnum.MflPlant };

        private static readonly NodeTypeEnum[] CadNodes = Projects.Concat(Mfls).ToArray();

        private static SelectNodeResponseDto Select(int beneathNodeId, params NodeTypeEnum[] chooseable)
        {
            var nodes = new[] { Node(beneathNodeId) }.Concat(Descendants(beneathNodeId)).Select(WithRights).ToList();
            return new SelectNodeResponseDto { Nodes = nodes, ChooseableNodeIds = nodes.Where(n => chooseable.Length == 0 || chooseable.Contains(n.NodeType)).Select(n => n.Id.Value).ToList() };
        }

        private static NodeDto WithRights(NodeDto node)
        {
            node.NodePermissionsForCurrentUser = WcfPermissionService.NodeFunctionsOf(Session.Current, node.Id.Value);
            return node;
        }

        /// <summary>The node a node is copied or moved to: not the node itself nor one beneath it.</summary>
        private static int Target(int nodeId, int toParentNodeId)
        {
            if (toParentNodeId == nodeId || Descendants(nodeId).Any(n => n.Id == toParentNodeId))
            {
                throw new ArgumentException("A node can't be copied or moved beneath itself.");
            }

            return Node(toParentNodeId).Id.Value;
        }

        private static List<NodeDto> Copy(NodeDto node, int toParentNodeId, bool withChildren)
        {
            var copy = Store.Copy<NodeDto>(node);
            copy.Id = null;
            copy.ParentId = toParentNodeId;
            copy.NodeNamePath = PathOf(Node(toParentNodeId).NodeNamePath, copy.NodeName);
            Store.Save(copy);
            var result = new List<NodeDto> { copy };
            foreach (NodeDeviceLinkDto link in Store.Where<NodeDeviceLinkDto>(("NodeId", node.Id)))
            {
                Store.Save(new NodeDeviceLinkDto { DeviceId = link.DeviceId, NodeId = copy.Id.Value, LinkType = link.LinkType });
            }

            if (withChildren)
            {
                foreach (NodeDto child in Children(node.Id.Value).ToList())
                {
                    result.AddRange(Copy(child, copy.Id.Value, true));
                }
            }

            return result;
        }

        /// <summary>
        /// The path of a node beneath its parent's path. A name in the client's multilanguage form
        /// (&lt;MultilanguageString&gt;&lt;Translation Language="de"&gt;…) gets a path per language, in the same form.
        /// </summary>
        internal static string PathOf(string parentPath, string name)
        {
            if (name == null || !name.StartsWith("<MultilanguageString"))
            {
                return parentPath + "/" + name;
            }

            XElement path = XElement.Parse(name);
            foreach (XElement translation in path.Elements("Translation"))
            {
                translation.Value = InLanguage(parentPath, (string)translation.Attribute("Language")) + "/" + translation.Value;
            }

            return path.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>A text in the language: its translation when it is in the client's multilanguage form (else the neutral or first one), else the text.</summary>
        internal static string InLanguage(string text, string language)
        {
            if (text == null || !text.StartsWith("<MultilanguageString"))
            {
                return text;
            }

            var translations = XElement.Parse(text).Elements("Translation").ToList();
            return (translations.FirstOrDefault(t => (string)t.Attribute("Language") == language) ?? translations.FirstOrDefault(t => (string)t.Attribute("Language") == string.Empty) ?? translations.FirstOrDefault())?.Value;
        }

        /// <summary>A plain text (an import's cell) in the client's multilanguage form, the same text in each language, as the client fills the languages it has no text for.</summary>
        internal static string Multilanguage(string text)
        {
            return string.IsNullOrEmpty(text) || text.StartsWith("<MultilanguageString") ? text : new XElement("MultilanguageString", Store.All<LanguageDto>().Select(l => new XElement("Translation", new XAttribute("Language", l.LanguageCode), text))).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>The id of the OEM node the node belongs to (0 when none).</summary>
        internal static int OemOf(int nodeId)
        {
            for (NodeDto node = Store.Get<NodeDto>(nodeId); node != null; node = node.ParentId == null ? null : Store.Get<NodeDto>(node.ParentId))
            {
                if (node.NodeType == NodeTypeEnum.Oem)
                {
                    return node.Id.Value;
                }
            }

            return 0;
        }
    }
}
