namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Lanvolia.WcfClient.Common.Entities.NodeLinks;
    using Lanvolia.WcfClient.Common.Entities.Nodes;
    using Lanvolia.WcfClient.Common.Entities.Users;
    using Lanvolia.WcfClient.Common.Enums;

    /// <summary>
    ///     The i node service.
    /// </summary>
    public interface INodeService
    {
        /// <summary>
        /// The load node by id.
        /// </summary>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        /// <returns>
        /// The <see cref="Node"/>.
        /// </returns>
        Node LoadNodeById(int nodeId);

        /// <summary>
        /// The save node.
        /// </summary>
        /// <param name="node">
        /// The node.
        /// </param>
        void SaveNode(Node node);

        /// <summary>
        /// The delete node.
        /// </summary>
        /// <param name="node">
        /// The node.
        /// </param>
        void DeleteNode(Node node);

        /// <summary>
        /// The copy node.
        /// </summary>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        /// <param name="toParentNodeId">
        /// The to parent node id.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<Node> CopyNode(int nodeId, int toParentNodeId);

        /// <summary>
        /// The move node.
        /// </summary>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        /// <param name="toParentNodeId">
        /// The to parent node id.
        /// </param>
        /// <returns>
        /// The <see cref="Node"/>.
        /// </returns>
        Node MoveNode(int nodeId, int toParentNodeId);

        /// <summary>
        /// The load node with data.
        /// </summary>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        /// <returns>
        /// The <see cref="Node"/>.
        /// </returns>
        Node LoadNodeWithData(int nodeId);

        /// <summary>
        /// The save node data.
        /// </summary>
        /// <param name="node">
        /// The node.
        /// </param>
        void SaveNodeData(Node node);

        /// <summary>
        /// The load nodes.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<Node> LoadNodes(int oemId);

        /// <summary>
        /// The load nodes.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <param name="nodeTypes">
        /// The node types.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<Node> LoadNodes(int? oemId, NodeType[] nodeTypes);

        /// <summary>
        /// The get filtered history actions for node.
        /// </summary>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        /// <param name="filteredDeviceIds">
        /// The filtered device ids.
        /// </param>
        /// <param name="filteredUniversalApprovalIds">
        /// The filtered universal approval ids.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<NodeDeviceLinkHistoryActionEntryWithDevice> GetFilteredHistoryActionsForNode(int nodeId, IList<int> filteredDeviceIds, IList<int> filteredUniversalApprovalIds);

        /// <summary>
        /// The get all history actions for node.
        /// </summary>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        /// <returns>
        /// The <see cref="IList"/>.
        /// </returns>
        IList<NodeDeviceLinkHistoryActionEntryWithDevice> GetAllHistoryActionsForNode(int nodeId);

        /// <summary>
        /// The get bqf export for node.
        /// </summary>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        /// <returns>
        /// The <see cref="byte[]"/>.
        /// </returns>
        byte[] GetBqfExportForNode(int nodeId);

        /// <summary>
        /// The copy node with node device links.
        /// </summary>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        /// <param name="toParentNodeId">
        /// The to parent node id.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<Node> CopyNodeWithNodeDeviceLinks(int nodeId, int toParentNodeId);

        /// <summary>
        /// The add approved device by node id.
        /// </summary>
        /// <param name="nodeDeviceLinks">
        /// The node device links.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<NodeDeviceLink> AddApprovedDeviceByNodeId(List<NodeDeviceLink> nodeDeviceLinks);

        /// <summary>
        /// The delete node device link.
        /// </summary>
        /// <param name="link">
        /// The link.
        /// </param>
        void DeleteNodeDeviceLink(NodeDeviceLink link);

        /// <summary>
        /// The get mfl node node links for node id.
        /// </summary>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<NodeNodeLink> GetMflNodeNodeLinksForNodeId(int nodeId);

        /// <summary>
        /// The save node node link.
        /// </summary>
        /// <param name="link">
        /// The link.
        /// </param>
        void SaveNodeNodeLink(NodeNodeLink link);

        /// <summary>
        /// The delete node node link.
        /// </summary>
        /// <param name="nodeNodeLinks">
        /// The node node links.
        /// </param>
        void DeleteNodeNodeLink(IList<NodeNodeLink> nodeNodeLinks);

        /// <summary>
        /// The enforce delete node.
        /// </summary>
        /// <param name="node">
        /// The node.
        /// </param>
        void EnforceDeleteNode(Node node);

        /// <summary>
        /// The load node async.
        /// </summary>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        Task<Node> LoadNodeAsync(int nodeId);


        /// <summary>
        /// The delete node device links.
        /// </summary>
        /// <param name="links">
        /// The links.
        /// </param>
        void DeleteNodeDeviceLinks(List<NodeDeviceLink> links);

        /// <summary>
        /// The get nodes for create mfl task.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForCreateMflTask(int oemId);

        /// <summary>
        /// The get nodes for edit mfl task.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForEditMflTask(int oemId);

        /// <summary>
        /// The get nodes for cae.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForCae(int oemId);

        /// <summary>
        /// The get nodes for create project task.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForCreateProjectTask(int oemId);

        /// <summary>
        /// The get nodes for edit project task.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForEditProjectTask(int oemId);

        /// <summary>
        /// The get nodes for request device task.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForRequestDeviceTask(int oemId);

        /// <summary>
        /// The get nodes for node permission task.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForNodePermissionTask(int oemId);

        /// <summary>
        /// The get nodes for report approved devices.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForReportApprovedDevices(int oemId);

        /// <summary>
        /// The get nodes for report devices used at partslists.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForReportDevicesUsedAtPartslists(int oemId);

        /// <summary>
        /// The get nodes for report devices without chapter link.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForReportDevicesWithoutChapterLink(int oemId);

        /// <summary>
        /// The get nodes for report devices without project or mfl link.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForReportDevicesWithoutProjectOrMflLink(int oemId);

        /// <summary>
        /// The get nodes for report duplicate manufacturers order numbers.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForReportDuplicateManufacturersOrderNumbers(int oemId);

        /// <summary>
        /// The get nodes for report export all parts list items.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForReportExportAllPartsListItems(int oemId);

        /// <summary>
        /// The get nodes for report locked devices.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForReportLockedDevices(int oemId);

        /// <summary>
        /// The get nodes for report mfl approvement history.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForReportMflApprovementHistory(int oemId);

        /// <summary>
        /// The get nodes for report missing documents.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForReportMissingDocuments(int oemId);

        /// <summary>
        /// The get nodes for report number of approvals.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForReportNumberOfApprovals(int oemId);

        /// <summary>
        /// The get nodes for report parts list statistics per node.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForReportPartsListStatisticsPerNode(int oemId);

        /// <summary>
        /// The get nodes for report rejected devices.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForReportRejectedDevices(int oemId);

        /// <summary>
        /// The get nodes for chapter filter at approved devices.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForChapterFilterAtApprovedDevices(int oemId);

        /// <summary>
        /// The get nodes for oem selection.
        /// </summary>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForOemSelection();

        /// <summary>
        /// The get nodes for node selection in cad plugins.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForNodeSelectionInCadPlugins(int oemId);

        /// <summary>
        /// The get nodes for adding node to linked nodes.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForAddingNodeToLinkedNodes(int oemId);

        /// <summary>
        /// The get nodes for adding node to favorites.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForAddingNodeToFavorites(int oemId);

        /// <summary>
        /// The get nodes for node selection universal approval masking test.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForNodeSelectionInUniversalApprovalMaskingTest(int oemId);

        /// <summary>
        /// The get nodes for node selection task view filter.
        /// </summary>
        /// <param name="oemId">
        /// The oem id.
        /// </param>
        /// <returns>
        /// The <see cref="SelectNodeResponse"/>.
        /// </returns>
        SelectNodeResponse GetNodesForTaskViewNodesFilter(int oemId);

        /// <summary>
        /// The get node relations.
        /// </summary>
        /// <param name="nodeRelationRequest">
        /// The node relation request.
        /// </param>
        /// <returns>
        /// The <see cref="NodeRelations"/>.
        /// </returns>
        NodeRelations GetNodeRelations(NodeRelationRequest nodeRelationRequest);


        /// <summary>
        /// The load nodes by ids.
        /// </summary>
        /// <param name="nodeIds">
        /// The node ids.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<Node> LoadNodesByIds(List<int> nodeIds);

        /// <summary>
        /// The load node by id async.
        /// </summary>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        /// <param name="cancellationToken">
        /// The cancellation token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        Task<Node> LoadNodeByIdAsync(int nodeId, CancellationToken cancellationToken);

        /// <summary>
        /// The load nodes by ids async.
        /// </summary>
        /// <param name="nodeIds">
        /// The node ids.
        /// </param>
        /// <param name="cancellationToken">
        /// The cancellation token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        Task<List<Node>> LoadNodesByIdsAsync(List<int> nodeIds, CancellationToken cancellationToken);

        /// <summary>
        /// The download nodes import template.
        /// </summary>
        /// <returns>
        /// The <see cref="byte[]"/>.
        /// </returns>
        byte[] DownloadNodesImportTemplate();

        /// <summary>
        /// The import nodes.
        /// </summary>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        /// <param name="fileData">
        /// The file data.
        /// </param>
        /// <param name="parentNodeId">
        /// The parent node id.
        /// </param>
        /// <returns>
        /// The <see cref="NodesImporterResult"/>.
        /// </returns>
        NodesImporterResult ImportNodes(string fileName, byte[] fileData, int parentNodeId);
    }
}
