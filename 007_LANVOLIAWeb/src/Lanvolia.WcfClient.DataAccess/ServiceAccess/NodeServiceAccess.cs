/*
 * Forwards node operations from the client to an IWcfNodeService handed to the constructor, and
 * keeps no other state between calls. Most methods pass their arguments straight through and
 * return the service's answer unchanged. The node-loading methods instead build a NodeRequestDto
 * from ids, an include-children flag and an optional type filter, call GetNodeListById, and unwrap
 * the Nodes of the response. Some of them pass that list through EmptyListIfNull first, and others
 * return it as it is.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.ServiceContract;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class NodeServiceAccess : INodeServiceAccess
    {
        /// <summary>
        /// The only field and the only collaborator; every method of this class calls into it.
        /// </summary>
        private readonly IWcfNodeService _nodeService;

        /// <summary>
        /// Stores the reference without checking it, so a null service shows up only as a
        /// NullReferenceException on the first method call.
        /// </summary>
        public NodeServiceAccess(IWcfNodeService nodeService)
        {
            _nodeService = nodeService;
        }

        /// <summary>
        /// Kopiert den Node (mit allen Child-Nodes), auf den das NodeContextMenu aufgerufen wurde, 
        /// zum gewünschten Parent (Drag&Drop)
        /// </summary>
        public IEnumerable<NodeDto> CopyNode(int nodeId, int toParentNodeId)
        {
            // Only the Nodes list of the service's response reaches the caller, after
            // EmptyListIfNull. A null response would throw here before that call is reached.
            return _nodeService.CopyNodeWithChildren(nodeId, toParentNodeId).Nodes.EmptyListIfNull();
        }

        /// <summary>
        /// Kopiert den Node (ohne Kindknoten, aber mit seinen NodeDevicelinks) in den übergeordneten Node
        /// </summary>
        public IEnumerable<NodeDto> CopyNodeWithNodeDeviceLinks(int nodeId, int toParentNodeId)
        {
            // Same unwrapping as CopyNode, but through the service call that copies without child
            // nodes.
            return _nodeService.CopyNodeWithoutChildrenButNodeDeviceLinks(nodeId, toParentNodeId).Nodes.EmptyListIfNull();
        }

        /// <summary>
        /// Passes the whole DTO, not just its id. EnforceDeleteNode below takes the same argument
        /// but goes to a separate service operation.
        /// </summary>
        public void DeleteNode(NodeDto item)
        {
            _nodeService.DeleteNode(item);
        }

        public void DeleteNodeDeviceLink(NodeDeviceLinkDto nodeDeviceLinkDto)
        {
            _nodeService.DeleteNodeDeviceLink(nodeDeviceLinkDto);
        }

        /// <summary>
        /// Returns the list the service sends back rather than the argument list.
        /// </summary>
        public List<NodeDeviceLinkDto> SaveNodeDeviceLinks(List<NodeDeviceLinkDto> nodeDeviceLinkDtos)
        {
            return _nodeService.SaveNodeDeviceLinks(nodeDeviceLinkDtos);
        }

        public void DeleteNodeNodeLink(IList<NodeNodeLinkDto> item)
        {
            _nodeService.DeleteNodeNodeLink(item);
        }

        public IList<NodeNodeLinkDto> GetMflNodeNodeLinksForNodeId(int nodeId)
        {
            return _nodeService.GetMflNodeNodeLinksForNodeId(nodeId);
        }

        public NodeNodeLinkDto SaveNodeNodeLink(NodeNodeLinkDto item)
        {
            return _nodeService.SaveNodeNodeLink(item);
        }

        public byte[] GetBqfExportForNode(int nodeId)
        {
            return _nodeService.GetBqfExportForNode(nodeId);
        }

        public NodeHistoryActionsDto GetFilteredHistoryActionsForNode(int nodeId, IList<int> filteredDeviceIds, IList<int> filteredUniversalApprovalIds)
        {
            // Packs both id lists into a NodeHistoryActionsFilterDto. The lists are assigned by
            // reference, not copied, and null lists are passed on as null.
            return _nodeService.GetFilteredHistoryActionsForNode(nodeId, new NodeHistoryActionsFilterDto
            {
                DeviceIds = filteredDeviceIds,
                UniversalApprovalIds = filteredUniversalApprovalIds
            });
        }

        public NodeHistoryActionsDto GetAllHistoryActionsForNode(int nodeId)
        {
            return _nodeService.GetAllHistoryActionsForNode(nodeId);
        }

        public NodeDto LoadNodeById(int id)
        {
            // Wraps the id in a one-element array without setting IncludeChildNodes; for example,
            // id 42 becomes NodeIds { 42 }. FirstOrDefault yields null when no node comes back and
            // drops any node after the first.
            return _nodeService.GetNodeListById(new NodeRequestDto { NodeIds = new []{ id }}).Nodes.EmptyListIfNull().FirstOrDefault();
        }

        public NodeDto LoadNodeWithData(int nodeId)
        {
            // Uses a dedicated service call, so no NodeRequestDto is built here.
            return _nodeService.GetNodeIncludingNodeDataById(nodeId);
        }

        /// <summary>
        /// Fetches all nodes in one step (by the OEM-Id)
        /// </summary>
        public IList<NodeDto> LoadNodes(int oemId)
        {
            // The OEM id is sent as the single root id with IncludeChildNodes set; for example,
            // oemId 7 gives NodeIds { 7 } with children. Nodes is returned without
            // EmptyListIfNull, so a null list from the service reaches the caller as null.
            return _nodeService.GetNodeListById(new NodeRequestDto { NodeIds = new[] { oemId }, IncludeChildNodes = true}).Nodes;
        }

        /// <summary>
        /// Fetches all nodes in one step (by the NodeTypeEnumFilter)
        /// </summary>
        public IList<NodeDto> LoadNodes(NodeTypeEnum[] nodeTypeEnumFilter)
        {
            // NodeIds stays null and IncludeChildNodes keeps the value a new NodeRequestDto
            // carries, so no id restriction is sent with this request.
            var requestDto = new NodeRequestDto
                {
                    NodeIds = null,
                };

            // A null or empty array leaves Types as the new DTO has it, so an empty array and null
            // produce the same request.
            if (nodeTypeEnumFilter != null && nodeTypeEnumFilter.Length > 0)
            {
                // Copies the array into a new list, so later changes to the caller's array do not
                // reach the request.
                requestDto.Types = new List<NodeTypeEnum>(nodeTypeEnumFilter);
            }

            // Like LoadNodes(int), this returns Nodes without EmptyListIfNull.
            return _nodeService.GetNodeListById(requestDto).Nodes;
        }

        /// <summary>
        /// Each GetNodesFor… method below forwards its argument, if any, unchanged to the service
        /// method of the same name and returns the SelectNodeResponseDto.
        /// GetNodesForNodePermissionTask is the exception, because its service method carries a
        /// different name.
        /// </summary>
        public SelectNodeResponseDto GetNodesForCreateMflTask(int beneathNodeId)
        {
            return _nodeService.GetNodesForCreateMflTask(beneathNodeId);
        }
        
        public SelectNodeResponseDto GetNodesForEditMflTask(int beneathNodeId)
        {
            return _nodeService.GetNodesForEditMflTask(beneathNodeId);
        }

        public SelectNodeResponseDto GetNodesForCae(int oemId)
        {
            return _nodeService.GetNodesForCae(oemId);
        }

        public SelectNodeResponseDto GetNodesForCreateProjectTask(int oemId)
        {
            return _nodeService.GetNodesForCreateProjectTask(oemId);
        }

        public SelectNodeResponseDto GetNodesForEditProjectTask(int oemId)
        {
            return _nodeService.GetNodesForEditProjectTask(oemId);
        }

        public SelectNodeResponseDto GetNodesForRequestDeviceTask(int oemId)
        {
            return _nodeService.GetNodesForRequestDeviceTask(oemId);
        }

        public NodeRelationResponseDto GetNodeRelations(NodeRelationRequestDto dto)
        {
            return _nodeService.GetNodeRelations(dto);
        }

        public IList<NodeDto> LoadNodesByIds(List<int> nodeIds)
        {
            // Sends the whole id list by reference in one request without IncludeChildNodes; for
            // example, { 3, 8 } goes out as NodeIds { 3, 8 }. The answer passes through
            // EmptyListIfNull.
            return _nodeService.GetNodeListById(new NodeRequestDto { NodeIds = nodeIds }).Nodes.EmptyListIfNull();
        }

        public SelectNodeResponseDto GetNodesForReportApprovedDevices(int oemId)
        {
            return _nodeService.GetNodesForReportApprovedDevices(oemId);
        }

        public SelectNodeResponseDto GetNodesForReportDevicesUsedAtPartslists(int oemId)
        {
            return _nodeService.GetNodesForReportDevicesUsedAtPartslists(oemId);
        }

        public SelectNodeResponseDto GetNodesForTaskViewNodesFilter(int oemId)
        {
            return _nodeService.GetNodesForTaskViewNodesFilter(oemId);
        }

        public SelectNodeResponseDto GetNodesForNodeSelectionInUniversalApprovalMaskingTest(int oemId)
        {
            return _nodeService.GetNodesForNodeSelectionInUniversalApprovalMaskingTest(oemId);
        }

        public SelectNodeResponseDto GetNodesForAddingNodeToFavorites(int oemId)
        {
            return _nodeService.GetNodesForAddingNodeToFavorites(oemId); 
        }

        public SelectNodeResponseDto GetNodesForAddingNodeToLinkedNodes(int oemId)
        {
            return _nodeService.GetNodesForAddingNodeToLinkedNodes(oemId); 
        }

        public SelectNodeResponseDto GetNodesForNodeSelectionInCadPlugins(int oemId)
        {
            return _nodeService.GetNodesForNodeSelectionInCadPlugins(oemId);
        }

        public SelectNodeResponseDto GetNodesForOemSelection()
        {
            return _nodeService.GetNodesForOemSelection();
        }

        public SelectNodeResponseDto GetNodesForChapterFilterAtApprovedDevices(int oemId)
        {
            return _nodeService.GetNodesForChapterFilterAtApprovedDevices(oemId);
        }

        public SelectNodeResponseDto GetNodesForReportRejectedDevices(int oemId)
        {
            return _nodeService.GetNodesForReportRejectedDevices(oemId);
        }

        public SelectNodeResponseDto GetNodesForReportPartsListStatisticsPerNode(int oemId)
        {
            return _nodeService.GetNodesForReportPartsListStatisticsPerNode(oemId);
        }

        public SelectNodeResponseDto GetNodesForReportNumberOfApprovals(int oemId)
        {
            return _nodeService.GetNodesForReportNumberOfApprovals(oemId);
        }

        public SelectNodeResponseDto GetNodesForReportMissingDocuments(int oemId)
        {
            return _nodeService.GetNodesForReportMissingDocuments(oemId);
        }

        public SelectNodeResponseDto GetNodesForReportMflApprovementHistory(int oemId)
        {
            return _nodeService.GetNodesForReportMflApprovementHistory(oemId);
        }

        public SelectNodeResponseDto GetNodesForReportLockedDevices(int oemId)
        {
            return _nodeService.GetNodesForReportLockedDevices(oemId);
        }

        public SelectNodeResponseDto GetNodesForReportExportAllPartsListItems(int oemId)
        {
            return _nodeService.GetNodesForReportExportAllPartsListItems(oemId);
        }

        public SelectNodeResponseDto GetNodesForReportDuplicateManufacturersOrderNumbers(int oemId)
        {
            return _nodeService.GetNodesForReportDuplicateManufacturersOrderNumbers(oemId);
        }

        public SelectNodeResponseDto GetNodesForReportDevicesWithoutProjectOrMflLink(int oemId)
        {
            return _nodeService.GetNodesForReportDevicesWithoutProjectOrMflLink(oemId);
        }

        public SelectNodeResponseDto GetNodesForReportDevicesWithoutChapterLink(int oemId)
        {
            return _nodeService.GetNodesForReportDevicesWithoutChapterLink(oemId);
        }

        public SelectNodeResponseDto GetNodesForNodePermissionTask(int oemId)
        {
            // Forwards to GetNodesForRequestNodePermissionTask, whose name differs from this
            // method's name.
            return _nodeService.GetNodesForRequestNodePermissionTask(oemId);
        }

        public IEnumerable<NodeDto> LoadNodes(int? oemId, NodeTypeEnum[] nodeTypeEnumFilter)
        {
            // A null oemId leaves NodeIds null, so no id restriction is sent. Otherwise the id
            // becomes the only root id; for example, 5 gives NodeIds { 5 }. IncludeChildNodes is
            // set in both cases, unlike in the type-only overload above.
            var requestDto = new NodeRequestDto
                {
                    NodeIds = oemId == null ? null :  new[] {oemId.Value},
                    IncludeChildNodes = true,
                };

            // Follows the same rule as the type-only overload: a null or empty filter leaves Types
            // untouched, and any other array is copied into a new list.
            if (nodeTypeEnumFilter != null && nodeTypeEnumFilter.Length > 0)
            {
                requestDto.Types = new List<NodeTypeEnum>(nodeTypeEnumFilter);
            }

            // Returns Nodes as IEnumerable, again without EmptyListIfNull.
            return _nodeService.GetNodeListById(requestDto).Nodes;
        }

        /// <summary>
        /// Returns the single NodeDto the service answers with, so there is no list to unwrap,
        /// unlike in CopyNode.
        /// </summary>
        public NodeDto MoveNode(int nodeId, int toParentNodeId)
        {
            return _nodeService.MoveNode(nodeId, toParentNodeId);
        }

        public NodeDto SaveNode(NodeDto item)
        {
            return _nodeService.SaveNode(item);
        }

        /// <summary>
        /// Sends the node data as a raw byte array keyed by node id. This is separate from
        /// SaveNode, which sends the NodeDto.
        /// </summary>
        public void SaveNodeData(int nodeId, byte[] nodeData)
        {
            _nodeService.SaveNodeDataForNodeId(nodeId, nodeData);
        }

        /// <summary>
        /// Takes the same argument as DeleteNode but calls a distinct service operation.
        /// </summary>
        public void EnforceDeleteNode(NodeDto item)
        {
            _nodeService.EnforceDeleteNode(item);
        }

        public void DeleteNodeDeviceLinks(List<NodeDeviceLinkDto> links)
        {
            _nodeService.DeleteNodeDeviceLinks(links);
        }

        public byte[] DownloadNodesImportTemplate()
        {
            return _nodeService.DownloadNodesImportTemplate();
        }

        public NodesImporterResultDto ImportNodes(string fileName, byte[] fileData, int parentNodeId)
        {
            // The file name, the file bytes and parentNodeId go to the service unchanged, and the
            // result DTO is returned as it is.
            return _nodeService.ImportNodes(fileName, fileData, parentNodeId);
        }
    }
}
