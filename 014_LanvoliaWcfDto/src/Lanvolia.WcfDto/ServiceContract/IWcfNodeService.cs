/*
 * Declares the WCF contract for node trees. It covers copying, moving, saving and deleting nodes,
 * raw node data, node-device and node-node links, history actions, relation queries, importing and
 * exporting. A long run of GetNodesFor operations all return SelectNodeResponseDto, so which
 * selection is made depends on the operation called rather than on a parameter. The contract
 * declares no session settings, so it imposes no order of calls.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Faults;

namespace Lanvolia.WcfDto.ServiceContract
{
    [StandardFaults]
    [ServiceContract]
    public interface IWcfNodeService : IContract
    {
        /// <summary>
        /// Both copy operations take the source node id and the target parent id and return a
        /// NodeResponseDto. MoveNode takes the same pair but returns a single NodeDto.
        /// </summary>
        [OperationContract]
        NodeResponseDto CopyNodeWithChildren(int nodeId, int toParentNodeId);

        [OperationContract]
        NodeResponseDto CopyNodeWithoutChildrenButNodeDeviceLinks(int nodeId, int toParentNodeId);

        /// <summary>
        /// DeleteNode and EnforceDeleteNode declare the same two in-use fault types. A client
        /// calling either must be ready to catch both as typed FaultExceptions.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(NodeIsStillInUseButCanBeDeletedFault))]
        [FaultContract(typeof(NodeIsStillInUseAndCannotBeDeletedFault))]
        void DeleteNode(NodeDto node);

        /// <summary>
        /// Node data is addressed by node id alone. Its byte array format is not defined by this
        /// contract.
        /// </summary>
        [OperationContract]
        void DeleteNodeDataForNodeId(int nodeId);

        [OperationContract]
        void DeleteNodeDeviceLink(NodeDeviceLinkDto dto);

        [OperationContract]
        void DeleteNodeDeviceLinks(IList<NodeDeviceLinkDto> nodeDeviceLinks);

        /// <summary>
        /// Takes a list even though the parameter is named dto, so one call can remove several
        /// node-node links.
        /// </summary>
        [OperationContract]
        void DeleteNodeNodeLink(IList<NodeNodeLinkDto> dto);

        /// <summary>
        /// The export is returned whole as bytes in one buffered message, bounded by the binding's
        /// size limits.
        /// </summary>
        [OperationContract]
        byte[] GetBqfExportForNode(int nodeId);

        [OperationContract]
        NodeHistoryActionsDto GetAllHistoryActionsForNode(int nodeId);

        /// <summary>
        /// Same result type as GetAllHistoryActionsForNode, narrowed by the filter DTO.
        /// </summary>
        [OperationContract]
        NodeHistoryActionsDto GetFilteredHistoryActionsForNode(int nodeId, NodeHistoryActionsFilterDto nodeHistoryActionsFilter);

        [OperationContract]
        IList<NodeNodeLinkDto> GetMflNodeNodeLinksForNodeId(int nodeId);

        [OperationContract]
        NodeDto GetNodeIncludingNodeDataById(int nodeId);

        [OperationContract]
        NodeResponseDto GetNodeListById(NodeRequestDto request);

        [OperationContract]
        NodeRelationResponseDto GetNodeRelations(NodeRelationRequestDto request);

        [OperationContract]
        NodeDto MoveNode(int nodeId, int toParentNodeId);

        [OperationContract]
        NodeDto SaveNode(NodeDto dto);

        [OperationContract]
        void SaveNodeDataForNodeId(int nodeId, byte[] nodeData);

        /// <summary>
        /// Uses List for both the parameter and the result, where other operations use IList. Both
        /// are serialized as the same collection data contract on the wire.
        /// </summary>
        [OperationContract]
        List<NodeDeviceLinkDto> SaveNodeDeviceLinks(List<NodeDeviceLinkDto> dtoList);

        [OperationContract]
        NodeNodeLinkDto SaveNodeNodeLink(NodeNodeLinkDto dto);

        [OperationContract]
        [FaultContract(typeof(NodeIsStillInUseButCanBeDeletedFault))]
        [FaultContract(typeof(NodeIsStillInUseAndCannotBeDeletedFault))]
        void EnforceDeleteNode(NodeDto dto);

        /// <summary>
        /// First of a series that each take beneathNodeId and return SelectNodeResponseDto. A new
        /// selection purpose means a new operation here, which clients can call only after updating
        /// their proxies.
        /// </summary>
        [OperationContract]
        SelectNodeResponseDto GetNodesForCae(int beneathNodeId);
        
        [OperationContract]
        SelectNodeResponseDto GetNodesForCreateProjectTask(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForEditProjectTask(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForCreateMflTask(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForEditMflTask(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForRequestDeviceTask(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForRequestNodePermissionTask(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForReportApprovedDevices(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForReportDevicesUsedAtPartslists(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForTaskViewNodesFilter(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForNodeSelectionInUniversalApprovalMaskingTest(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForAddingNodeToFavorites(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForAddingNodeToLinkedNodes(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForNodeSelectionInCadPlugins(int beneathNodeId);

        /// <summary>
        /// The only GetNodesFor operation without a beneathNodeId, so its starting point is set
        /// entirely by the service.
        /// </summary>
        [OperationContract]
        SelectNodeResponseDto GetNodesForOemSelection();

        [OperationContract]
        SelectNodeResponseDto GetNodesForChapterFilterAtApprovedDevices(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForReportRejectedDevices(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForReportPartsListStatisticsPerNode(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForReportNumberOfApprovals(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForReportMissingDocuments(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForReportMflApprovementHistory(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForReportLockedDevices(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForReportExportAllPartsListItems(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForReportDuplicateManufacturersOrderNumbers(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForReportDevicesWithoutProjectOrMflLink(int beneathNodeId);

        [OperationContract]
        SelectNodeResponseDto GetNodesForReportDevicesWithoutChapterLink(int beneathNodeId);

        /// <summary>
        /// The file name, the file bytes and the target parent node id travel together in one
        /// buffered message. Import size is therefore bounded by the binding's limits, and the
        /// outcome comes back as a NodesImporterResultDto.
        /// </summary>
        [OperationContract]
        NodesImporterResultDto ImportNodes(string fileName, byte[] fileData, int parentNodeId);

        [OperationContract]
        byte[] DownloadNodesImportTemplate();
    }
}
