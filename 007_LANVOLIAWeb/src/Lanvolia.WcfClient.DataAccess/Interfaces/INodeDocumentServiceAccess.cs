/*
 * Declares node document access: adding to a node, deleting, fetching by id, listing for a node,
 * and saving with an override flag; the list comes back as a concrete List.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface INodeDocumentServiceAccess : IServiceAccess
    {
        NodeDocumentDto AddNodeDocumentToNode(int nodeId, NodeDocumentDto document);
        void DeleteNodeDocument(int documentId);
        NodeDocumentDto GetDocumentById(int documentId);
        List<NodeDocumentDto> GetNodeDocumentsForNode(int nodeId);
        NodeDocumentDto SaveNodeDocument(NodeDocumentDto document, bool overrideDocumentData);
    }
}
