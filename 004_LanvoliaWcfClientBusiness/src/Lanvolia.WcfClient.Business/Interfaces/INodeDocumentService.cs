namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System.Collections.Generic;

    using Lanvolia.WcfClient.Common.Entities.Documents;
    using Lanvolia.WcfClient.Common.Entities.Nodes;

    /// <summary>
    /// The i node document service.
    /// </summary>
    public interface INodeDocumentService
    {
        /// <summary>
        /// The save node document.
        /// </summary>
        /// <param name="document">
        /// The document.
        /// </param>
        /// <param name="overrideDocumentData">
        /// The override document data.
        /// </param>
        void SaveNodeDocument(NodeDocument document, bool overrideDocumentData);

        /// <summary>
        /// The delete node document.
        /// </summary>
        /// <param name="documentId">
        /// The document id.
        /// </param>
        void DeleteNodeDocument(int documentId);

        /// <summary>
        /// The add node document to node.
        /// </summary>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        /// <param name="document">
        /// The document.
        /// </param>
        void AddNodeDocumentToNode(int nodeId, NodeDocument document);

        /// <summary>
        /// The get document by id.
        /// </summary>
        /// <param name="documentId">
        /// The document id.
        /// </param>
        /// <returns>
        /// The <see cref="NodeDocument"/>.
        /// </returns>
        NodeDocument GetDocumentById(int documentId);

        /// <summary>
        /// The get documents for node.
        /// </summary>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<NodeDocument> GetDocumentsForNode(int nodeId);
    }
}
