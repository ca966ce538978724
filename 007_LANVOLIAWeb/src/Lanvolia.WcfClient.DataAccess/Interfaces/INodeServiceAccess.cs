/*
 * Declares the synchronous client calls for nodes on top of IServiceAccess: copying, moving,
 * saving and deleting nodes, reading their history, raw data and exports, managing node-to-device
 * and node-to-node links, and importing nodes from a file. No member returns a Task, so each call
 * blocks the caller until its result arrives. Nodes are addressed by int id or passed as NodeDto.
 * The GetNodesFor… queries all return SelectNodeResponseDto, so one screen can swap one selection
 * query for another without changing how it reads the result.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface INodeServiceAccess : IServiceAccess
    {
        /// <summary>
        /// Returns a sequence rather than one NodeDto, unlike MoveNode, so callers must not assume
        /// a single copied node comes back.
        /// </summary>
        IEnumerable<NodeDto> CopyNode(int nodeId, int toParentNodeId);
        /// <summary>
        /// Has the same parameters and return type as CopyNode, so the two are told apart only by
        /// name.
        /// </summary>
        IEnumerable<NodeDto> CopyNodeWithNodeDeviceLinks(int nodeId, int toParentNodeId);
        void DeleteNode(NodeDto item);
        byte[] GetBqfExportForNode(int nodeId);
        /// <summary>
        /// Narrows the history by two id lists; GetAllHistoryActionsForNode takes only the node id
        /// and returns the same DTO type.
        /// </summary>
        NodeHistoryActionsDto GetFilteredHistoryActionsForNode(int nodeId, IList<int> filteredDeviceIds, IList<int> filteredUniversalApprovalIds);
        NodeHistoryActionsDto GetAllHistoryActionsForNode(int nodeId);
        NodeDto LoadNodeById(int id);
        NodeDto LoadNodeWithData(int nodeId);
        /// <summary>
        /// The three LoadNodes overloads differ by parameters: a node-type filter alone, an oemId
        /// alone, or both.
        /// </summary>
        IList<NodeDto> LoadNodes(NodeTypeEnum[] nodeTypeEnumFilter);
        IList<NodeDto> LoadNodes(int oemId);
        /// <summary>
        /// The oemId parameter is nullable, so null is a legal argument here. This overload returns
        /// IEnumerable instead of IList, so counting or indexing the result needs a materialised
        /// copy.
        /// </summary>
        IEnumerable<NodeDto> LoadNodes(int? oemId, NodeTypeEnum[] nodeTypeEnumFilter);
        /// <summary>
        /// Returns a NodeDto, so after a move or save callers should go on with the returned
        /// instance rather than the one they passed in.
        /// </summary>
        NodeDto MoveNode(int nodeId, int toParentNodeId);
        NodeDto SaveNode(NodeDto item);
        void SaveNodeData(int nodeId, byte[] nodeData);
        void DeleteNodeDeviceLink(NodeDeviceLinkDto nodeDeviceLinkDto);
        List<NodeDeviceLinkDto> SaveNodeDeviceLinks(List<NodeDeviceLinkDto> nodeDeviceLinkDtos);
        /// <summary>
        /// Takes a list of links, although the name is singular.
        /// </summary>
        void DeleteNodeNodeLink(IList<NodeNodeLinkDto> item);
        IList<NodeNodeLinkDto> GetMflNodeNodeLinksForNodeId(int nodeId);
        NodeNodeLinkDto SaveNodeNodeLink(NodeNodeLinkDto item);
        /// <summary>
        /// Has the same signature as DeleteNode, so only the chosen member decides which delete
        /// runs.
        /// </summary>
        void EnforceDeleteNode(NodeDto item);
        void DeleteNodeDeviceLinks(List<NodeDeviceLinkDto> links);
        NodeRelationResponseDto GetNodeRelations(NodeRelationRequestDto dto);
        IList<NodeDto> LoadNodesByIds(List<int> nodeIds);
        /// <summary>
        /// Unlike its neighbours, this query is scoped by a node id (beneathNodeId) rather than an
        /// oemId.
        /// </summary>
        SelectNodeResponseDto GetNodesForCreateMflTask(int beneathNodeId);
        SelectNodeResponseDto GetNodesForEditMflTask(int oemId);
        SelectNodeResponseDto GetNodesForCae(int oemId);
        SelectNodeResponseDto GetNodesForCreateProjectTask(int oemId);
        SelectNodeResponseDto GetNodesForEditProjectTask(int oemId);
        SelectNodeResponseDto GetNodesForRequestDeviceTask(int oemId);
        SelectNodeResponseDto GetNodesForNodePermissionTask(int oemId);
        SelectNodeResponseDto GetNodesForReportApprovedDevices(int oemId);
        SelectNodeResponseDto GetNodesForReportDevicesUsedAtPartslists(int oemId);
        SelectNodeResponseDto GetNodesForTaskViewNodesFilter(int oemId);
        SelectNodeResponseDto GetNodesForNodeSelectionInUniversalApprovalMaskingTest(int oemId);
        SelectNodeResponseDto GetNodesForAddingNodeToFavorites(int oemId);
        SelectNodeResponseDto GetNodesForAddingNodeToLinkedNodes(int oemId);
        SelectNodeResponseDto GetNodesForNodeSelectionInCadPlugins(int oemId);
        /// <summary>
        /// Takes no argument at all, unlike every other selection query.
        /// </summary>
        SelectNodeResponseDto GetNodesForOemSelection();
        SelectNodeResponseDto GetNodesForChapterFilterAtApprovedDevices(int oemId);
        SelectNodeResponseDto GetNodesForReportRejectedDevices(int oemId);
        SelectNodeResponseDto GetNodesForReportPartsListStatisticsPerNode(int oemId);
        SelectNodeResponseDto GetNodesForReportNumberOfApprovals(int oemId);
        SelectNodeResponseDto GetNodesForReportMissingDocuments(int oemId);
        SelectNodeResponseDto GetNodesForReportMflApprovementHistory(int oemId);
        SelectNodeResponseDto GetNodesForReportLockedDevices(int oemId);
        SelectNodeResponseDto GetNodesForReportExportAllPartsListItems(int oemId);
        SelectNodeResponseDto GetNodesForReportDuplicateManufacturersOrderNumbers(int oemId);
        SelectNodeResponseDto GetNodesForReportDevicesWithoutProjectOrMflLink(int oemId);
        SelectNodeResponseDto GetNodesForReportDevicesWithoutChapterLink(int oemId);
        byte[] DownloadNodesImportTemplate();
        /// <summary>
        /// Receives the file as a name plus raw bytes and places the imported nodes under
        /// parentNodeId.
        /// </summary>
        NodesImporterResultDto ImportNodes(string fileName, byte[] fileData, int parentNodeId);
    }
}
