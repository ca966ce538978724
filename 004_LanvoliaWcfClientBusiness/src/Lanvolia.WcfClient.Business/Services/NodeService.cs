/*
 * Client-side node service: each public method turns its arguments into the DTO shapes the node
 * service access layer expects, makes one call to that layer and, where there is an answer, turns
 * it back into business entities. Conversion uses either the static AutoMapper Mapper, configured
 * by MappingConfig.Configure in the ServiceBase static constructor before any NodeService exists,
 * or mapping extensions such as MapToNode and MapSelectNodeResponse. Besides the access layer, the
 * only state consulted is the application context's language list, used to pad missing
 * translations on save and in history mapping. The async methods wrap the synchronous ones in
 * Task.Run.
 */
using AutoMapper;
using Lanvolia.Common;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Business.Mapping;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
// ReSharper disable InconsistentNaming

namespace Lanvolia.WcfClient.Business.Services
{
    /// <inheritdoc cref="INodeService" />
    public class NodeService : ServiceBase, INodeService
    {
        /// <summary>
        /// Every data operation goes through this access object; NodeService holds no cache, so
        /// each call reaches the access layer anew.
        /// </summary>
        private readonly INodeServiceAccess _nodeServiceAccess;

        /// <summary>
        /// Supplies Languages, the set used to fill untranslated entries of multilanguage strings
        /// in SaveNode and MapHistoryActionsForNode.
        /// </summary>
        private readonly IApplicationContextProvider _applicationContextProvider;

        /// <inheritdoc />
        public NodeService(
            INodeServiceAccess nodeServiceAccess,
            IApplicationContextProvider applicationContextProvider)
        {
            // Neither dependency is checked for null here, so a missing one only surfaces as a
            // NullReferenceException when a method first uses it.
            _nodeServiceAccess = nodeServiceAccess;
            _applicationContextProvider = applicationContextProvider;
        }

        public List<Node> CopyNode(int nodeId, int toParentNodeId)
        {
            // Copies the node under toParentNodeId; the result goes through the generic Map
            // extension, which here yields the List<Node> that is returned, rather than through
            // MapToNode.
            var nodeDto = _nodeServiceAccess.CopyNode(nodeId, toParentNodeId);
            var node = nodeDto.Map<NodeDto, Node>();
            return node;
        }

        /// <inheritdoc cref="INodeService" />
        public void DeleteNodeNodeLink(IList<NodeNodeLink> nodeNodeLinks)
        {
            // The whole list is mapped in one AutoMapper call to an IList of DTOs and handed over
            // as a single batch.
            var mapped = Mapper.Map<IList<NodeNodeLink>, IList<NodeNodeLinkDto>>(nodeNodeLinks);
            _nodeServiceAccess.DeleteNodeNodeLink(mapped);
        }

        /// <inheritdoc cref="INodeService" />
        public List<NodeNodeLink> GetMflNodeNodeLinksForNodeId(int nodeId)
        {
            var list = _nodeServiceAccess.GetMflNodeNodeLinksForNodeId(nodeId);
            // The DTO list is converted to a List<NodeNodeLink> in one AutoMapper call; an empty
            // DTO list gives an empty list.
            var links = Mapper.Map<IList<NodeNodeLinkDto>, List<NodeNodeLink>>(list);

            return links;
        }

        public void SaveNodeNodeLink(NodeNodeLink link)
        {
            // After saving, the DTO the server returns is mapped back onto the same link instance,
            // so the caller's object reflects what was stored instead of a new object being
            // returned.
            var mapped = Mapper.Map<NodeNodeLink, NodeNodeLinkDto>(link);
            var dto = _nodeServiceAccess.SaveNodeNodeLink(mapped);
            Mapper.Map(dto, link);
        }

        public void DeleteNodeDeviceLink(NodeDeviceLink link)
        {
            // Only the mapped DTO is sent; the caller's link object is left unchanged.
            var mapped = Mapper.Map<NodeDeviceLink, NodeDeviceLinkDto>(link);
            _nodeServiceAccess.DeleteNodeDeviceLink(mapped);
        }

        /// <inheritdoc cref="INodeService" />
        public List<NodeDeviceLink> AddApprovedDeviceByNodeId(List<NodeDeviceLink> nodeDeviceLinks)
        {
            // All links are saved in one access call; the returned list is built from the server's
            // DTOs by MapNodeDeviceLinks, not from the objects passed in.
            var mapped = Mapper.Map<List<NodeDeviceLink>, List<NodeDeviceLinkDto>>(nodeDeviceLinks);
            var dtos = _nodeServiceAccess.SaveNodeDeviceLinks(mapped);
            return dtos.MapNodeDeviceLinks().ToList();
        }

        /// <inheritdoc cref="INodeService" />
        public List<Node> CopyNodeWithNodeDeviceLinks(int nodeId, int toParentNodeId)
        {
            // Copies the node together with its node-device links in one server call; MapToNodes
            // turns the returned node DTOs into the result list.
            var nodes = _nodeServiceAccess.CopyNodeWithNodeDeviceLinks(nodeId, toParentNodeId);
            return nodes.MapToNodes().ToList();
        }

        public void DeleteNode(Node node)
        {
            // DeleteNode and EnforceDeleteNode map the node the same way and differ only in which
            // access call receives the DTO.
            var dto = Mapper.Map<Node, NodeDto>(node);
            _nodeServiceAccess.DeleteNode(dto);
        }

        /// <inheritdoc cref="INodeService" />
        public void EnforceDeleteNode(Node node)
        {
            var dto = Mapper.Map<Node, NodeDto>(node);
            _nodeServiceAccess.EnforceDeleteNode(dto);
        }

        /// <inheritdoc cref="INodeService" />
        public async Task<Node> LoadNodeAsync(int nodeId)
        {
            // Task.Run moves the blocking LoadNodeById call onto a thread-pool thread; no
            // cancellation token is taken, and a null result passes through unchanged.
            return await Task.Run(() => LoadNodeById(nodeId));
        }

        /// <inheritdoc cref="INodeService" />
        public void DeleteNodeDeviceLinks(List<NodeDeviceLink> links)
        {
            // Converted with the list Map extension rather than the static Mapper used in
            // DeleteNodeNodeLink; the DTO list is sent as one batch.
            var nodeDeviceLinkDtos = links.Map<NodeDeviceLink, NodeDeviceLinkDto>();
            _nodeServiceAccess.DeleteNodeDeviceLinks(nodeDeviceLinkDtos);
        }

        /// <inheritdoc cref="INodeService" />
        public byte[] GetBqfExportForNode(int nodeId)
        {
            // The export bytes are returned exactly as the access layer delivers them, with no
            // mapping or checks.
            var bqfExport = _nodeServiceAccess.GetBqfExportForNode(nodeId);
            return bqfExport;
        }

        /// <inheritdoc cref="INodeService" />
        public List<NodeDeviceLinkHistoryActionEntryWithDevice> GetFilteredHistoryActionsForNode(
            int nodeId,
            IList<int> filteredDeviceIds,
            IList<int> filteredUniversalApprovalIds)
        {
            // Both filter id lists go to the access layer unchanged; no filtering happens here,
            // and the result mapping is shared with GetAllHistoryActionsForNode.
            var filteredHistoryActionsDto =
                _nodeServiceAccess.GetFilteredHistoryActionsForNode(nodeId, filteredDeviceIds, filteredUniversalApprovalIds);

            return MapHistoryActionsForNode(filteredHistoryActionsDto);
        }

        /// <inheritdoc cref="INodeService" />
        public IList<NodeDeviceLinkHistoryActionEntryWithDevice> GetAllHistoryActionsForNode(int nodeId)
        {
            var allHistoryActionsDto = _nodeServiceAccess.GetAllHistoryActionsForNode(nodeId);

            return MapHistoryActionsForNode(allHistoryActionsDto);
        }

        /// <inheritdoc cref="INodeService" />
        public Node LoadNodeById(int nodeId)
        {
            var nodeDto = _nodeServiceAccess.LoadNodeById(nodeId);
            // A null DTO yields a null Node instead of reaching MapToNode, so callers, including
            // LoadNodeAsync and LoadNodeByIdAsync, must handle null.
            if (nodeDto == null)
            {
                return null;
            }
            Node node = nodeDto.MapToNode();

            return node;
        }

        /// <inheritdoc cref="INodeService" />
        public Node LoadNodeWithData(int nodeId)
        {
            var nodeWithData = _nodeServiceAccess.LoadNodeWithData(nodeId);
            // The DTO goes to MapToNode directly, without the null branch that LoadNodeById has.
            return nodeWithData.MapToNode();
        }

        /// <inheritdoc cref="INodeService" />
        public List<Node> LoadNodes(int oemId)
        {
            // MapToNodes yields a sequence that ToList materialises, so the list is fully built
            // before it is returned.
            List<Node> nodes = _nodeServiceAccess.LoadNodes(oemId).MapToNodes().ToList();

            return nodes;
        }

        public List<Node> LoadNodes(int? oemId, NodeType[] nodeTypes)
        {
            // The business NodeType array is mapped by AutoMapper to the DTO NodeTypeEnum array
            // before the call; oemId may be null in this overload and is passed on as is.
            var dtoNodeTypes = Mapper.Map<NodeType[], NodeTypeEnum[]>(nodeTypes);
            var nodes = _nodeServiceAccess.LoadNodes(oemId, dtoNodeTypes);
            return nodes.MapToNodes().ToList();
        }


        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForCreateMflTask(int oemId)
        {
            // Every GetNodesFor method below follows this shape: the access layer builds a
            // SelectNodeResponse DTO for one use case and MapSelectNodeResponse converts it; which
            // nodes are included is decided by the access layer, not here.
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForCreateMflTask(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForEditMflTask(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForEditMflTask(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForCreateProjectTask(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForCreateProjectTask(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForEditProjectTask(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForEditProjectTask(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForRequestDeviceTask(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForRequestDeviceTask(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForReportApprovedDevices(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForReportApprovedDevices(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForReportDevicesUsedAtPartslists(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForReportDevicesUsedAtPartslists(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForReportDevicesWithoutChapterLink(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForReportDevicesWithoutChapterLink(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForReportDevicesWithoutProjectOrMflLink(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForReportDevicesWithoutProjectOrMflLink(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForReportDuplicateManufacturersOrderNumbers(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForReportDuplicateManufacturersOrderNumbers(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        public SelectNodeResponse GetNodesForReportExportAllPartsListItems(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForReportExportAllPartsListItems(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForReportLockedDevices(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForReportLockedDevices(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForReportMflApprovementHistory(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForReportMflApprovementHistory(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForReportMissingDocuments(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForReportMissingDocuments(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForReportNumberOfApprovals(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForReportNumberOfApprovals(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForReportPartsListStatisticsPerNode(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForReportPartsListStatisticsPerNode(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForReportRejectedDevices(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForReportRejectedDevices(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForChapterFilterAtApprovedDevices(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForChapterFilterAtApprovedDevices(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForOemSelection()
        {
            // This selector alone takes no oemId, and the access call receives none either.
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForOemSelection();
             var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForNodeSelectionInCadPlugins(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForNodeSelectionInCadPlugins(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForCae(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForCae(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForAddingNodeToLinkedNodes(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForAddingNodeToLinkedNodes(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForAddingNodeToFavorites(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForAddingNodeToFavorites(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForNodeSelectionInUniversalApprovalMaskingTest(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForNodeSelectionInUniversalApprovalMaskingTest(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public SelectNodeResponse GetNodesForTaskViewNodesFilter(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForTaskViewNodesFilter(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        public SelectNodeResponse GetNodesForNodePermissionTask(int oemId)
        {
            var selectNodeResponseDto = _nodeServiceAccess.GetNodesForNodePermissionTask(oemId);
            var result = selectNodeResponseDto.MapSelectNodeResponse();
            return result;
        }

        /// <inheritdoc cref="INodeService" />
        public NodeRelations GetNodeRelations(NodeRelationRequest nodeRelationRequest)
        {
            // The request is mapped with AutoMapper; from the response only UsedInProjects is
            // copied into a new NodeRelations, so any other data the response DTO carries does not
            // reach the caller.
            var requestDto = Mapper.Map<NodeRelationRequest, NodeRelationRequestDto>(nodeRelationRequest);
            var relationResponseDto = _nodeServiceAccess.GetNodeRelations(requestDto);
            var nodeRelations = new NodeRelations();
            // AddRange needs UsedInProjects to exist already as a list on the new NodeRelations;
            // the projects arrive as node DTOs and are converted with MapToNodes.
            nodeRelations.UsedInProjects.AddRange(relationResponseDto.UsedInProjects.MapToNodes().ToList());
            return nodeRelations;
        }

        public List<Node> LoadNodesByIds(List<int> nodeIds)
        {
            // All ids are sent in one call; result order and the handling of unknown or duplicate
            // ids are left to the access layer.
            var nodes = _nodeServiceAccess.LoadNodesByIds(nodeIds).MapToNodes();
            return nodes.ToList();
        }
        
        /// <inheritdoc/>
        public Task<List<Node>> LoadNodesByIdsAsync(List<int> nodeIds, CancellationToken cancellationToken)
        {
            // The token is only given to Task.Run, so it can stop the work before it starts but
            // does not interrupt LoadNodesByIds once running.
            return Task.Run(() => LoadNodesByIds(nodeIds), cancellationToken);
        }

        /// <inheritdoc/>
        public Task<Node> LoadNodeByIdAsync(int nodeId, CancellationToken cancellationToken)
        {
            // Same cancellation behaviour as LoadNodesByIdsAsync; the task yields null when
            // LoadNodeById finds no DTO.
            return Task.Run(() => LoadNodeById(nodeId), cancellationToken);
        }

        public Node MoveNode(int nodeId, int toParentNodeId)
        {
            // The move is done by the access layer; the DTO it returns for the moved node is
            // mapped into a new Node rather than updating an existing instance.
            var nodeDto = _nodeServiceAccess.MoveNode(nodeId, toParentNodeId);
            var node = nodeDto.MapToNode();
            return node;
        }

        public void SaveNode(Node node)
        {
            // A null node is ignored without an error and nothing is sent.
            if (node == null)
            {
                return;
            }

            // Runs before mapping so the DTO carries a value for every language in the application
            // context; the padding is applied to the caller's node.
            node.NodeName.FillAllNotSetLanguagesOfTheMultiLanguageString(_applicationContextProvider.Languages);

            var nodeDto = Mapper.Map<Node, NodeDto>(node);
            var resultDto = _nodeServiceAccess.SaveNode(nodeDto);
            // Mapping the returned DTO onto the same node updates the caller's instance with the
            // server's values, as SaveNodeNodeLink does for links.
            Mapper.Map(resultDto, node);
        }

        public void SaveNodeData(Node node)
        {
            // Data cannot be saved for a node without an Id, so this throws a plain Exception; a
            // null node instead throws a NullReferenceException at this check.
            if (!node.Id.HasValue)
            {
                throw new Exception("Need NodeId");
            }

            // HasNodeData is set only on the local node: the access call receives just the id and
            // the data, so with null NodeData the flag becomes false and null is sent.
            node.HasNodeData = node.NodeData != null;
            _nodeServiceAccess.SaveNodeData(node.Id.Value, node.NodeData);
        }

        public byte[] DownloadNodesImportTemplate()
        {
            // The template bytes are returned as received, without mapping.
            var templateByteArray = _nodeServiceAccess.DownloadNodesImportTemplate();
            return templateByteArray;
        }

        public NodesImporterResult ImportNodes(string fileName, byte[] fileData, int parentNodeId)
        {
            // File name, bytes and target parent id go to the access layer unchanged; only the
            // importer result DTO is mapped, with AutoMapper.
            var importerResult = _nodeServiceAccess.ImportNodes(fileName, fileData, parentNodeId);
            return Mapper.Map<NodesImporterResultDto, NodesImporterResult>(importerResult);
        }

        /// <summary>
        ///     Maps the specified <paramref name="nodeHistoryActionsDto" /> to a
        ///     <see cref="List{NodeDeviceLinkHistoryActionEntryWithDevice}" /> .
        ///     And completes all missing languages of included devices.
        /// </summary>
        /// <param name="nodeHistoryActionsDto">The node history actions dti.</param>
        private List<NodeDeviceLinkHistoryActionEntryWithDevice> MapHistoryActionsForNode(
            NodeHistoryActionsDto nodeHistoryActionsDto)
        {
            // Device-link history entries are mapped into the list that becomes the result;
            // universal-approval entries are mapped to the same entry type and appended after
            // them. For example, 3 device-link entries and 2 universal-approval entries give 5
            // entries, the last two being the universal approvals.
            var finalHistoryActions = nodeHistoryActionsDto.NodeDeviceLinkHistoryActions
                .Map<NodeDeviceLinkHistoryActionEntryDto, NodeDeviceLinkHistoryActionEntryWithDevice>();

            var universalApprovalHistoryActions = nodeHistoryActionsDto.UniversalApprovalHistoryActions
                .Map<UniversalApprovalHistoryActionEntryDto, NodeDeviceLinkHistoryActionEntryWithDevice>().ToList();

            // Only universal-approval entries get their texts completed; device-link entries are
            // returned as mapped.
            foreach (NodeDeviceLinkHistoryActionEntryWithDevice universalApprovalHistoryAction in universalApprovalHistoryActions)
            {
                Device device = universalApprovalHistoryAction;

                // Each text is first rebuilt as a new MultilanguageString from its current value,
                // then padded with every application-context language that has no value yet;
                // Description below gets the same treatment.
                device.Denomination =
                    new MultilanguageString(device.Denomination);
                device.Denomination
                    .FillAllNotSetLanguagesOfTheMultiLanguageString(_applicationContextProvider.Languages);

                device.Description =
                    new MultilanguageString(device.Description);
                device.Description
                    .FillAllNotSetLanguagesOfTheMultiLanguageString(_applicationContextProvider.Languages);
            }

            // Appending after the loop keeps the device-link entries first in the returned list.
            finalHistoryActions.AddRange(universalApprovalHistoryActions);

            return finalHistoryActions;
        }
    }
}
