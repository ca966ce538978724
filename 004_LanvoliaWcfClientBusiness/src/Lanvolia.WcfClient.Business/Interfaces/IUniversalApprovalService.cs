/*
 * Defines universal approval handling: save with documents, delete, read by id and history, and
 * check a filter. It also finds the parts-list items, devices and catalog articles that a filter
 * matches. Reference approvals are copied to a node as target approvals or as new reference
 * approvals.
 */
namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System.Collections.Generic;

    using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
    using Lanvolia.WcfClient.Common.Entities.Devices;
    using Lanvolia.WcfClient.Common.Entities.Documents;
    using Lanvolia.WcfClient.Common.Entities.Nodes;
    using Lanvolia.WcfClient.Common.Entities.PartsLists;
    using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;

    public interface IUniversalApprovalService
    {
        UniversalApproval SaveUniversalApproval(UniversalApproval universalApproval, List<UniversalApprovalDocument> universalApprovalDocuments);

        /// <summary>
        /// Deletion is not forced unless forceDeletion is passed as true.
        /// </summary>
        void DeleteMultipleUniversalApprovals(
            List<UniversalApproval> universalApprovals,
            bool forceDeletion = false);

        /// <summary>
        /// Returns only whether the filter check passes.
        /// </summary>
        bool CheckForValidUniversalApprovalFilter(UniversalApprovalFilterCheck universalApprovalFilterCheckDto);

        UniversalApproval GetUniversalApprovalById(int universalApprovalId);

        IList<DeviceOrUniversalApprovalHistoryEntry> GetHistoryForUniversalApproval(int universalApprovalId);

        /// <summary>
        /// create UniversalApproval for given node
        /// </summary>
        IList<UniversalApproval> CreateTargetUniversalApprovalsByReferenceUniversalApprovals(List<UniversalApproval> universalApprovals, Node node);

        /// <summary>
        /// Gives the target approvals made from one reference approval, the reverse of the create
        /// call above.
        /// </summary>
        IList<UniversalApproval> GetTargetUniversalApprovalsByReferenceUniversalApproval(int referenceUniversalApprovalId);

        /// <summary>
        /// Matching of parts-list items is limited to one node.
        /// </summary>
        IList<PartsListItem> GetMatchingPartsListItemsForNodeByUniversalApprovalFilter(
            UniversalApprovalFilter universalApprovalFilter,
            int nodeId);

        IList<ComposedDevice> GetMatchingDevicesByUniversalApprovalFilter(UniversalApprovalFilter createUniversalApprovalSearchPattern);

        /// <summary>
        /// Matching of catalog articles is limited to one manufacturer.
        /// </summary>
        IList<CatalogArticle> GetMatchingCatalogArticlesByUniversalApprovalFilter(UniversalApprovalFilter universalApprovalFilter, int manufacturerId);

        /// <summary>
        /// Like the target creation above, but it returns List and makes reference approvals.
        /// </summary>
        List<UniversalApproval> CreateReferenceUniversalApprovalByReferenceUniversalApproval(List<UniversalApproval> universalApprovals, Node node);
    }
}
