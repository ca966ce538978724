/*
 * Forwards node document adding, reading, listing, updating and deletion to the injected WCF node
 * document service. Deletion takes only an id, and the per-node list is copied into a List.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class NodeDocumentServiceAccess : INodeDocumentServiceAccess
    {
        private readonly IWcfNodeDocumentService _nodeDocumentService;

        public NodeDocumentServiceAccess(IWcfNodeDocumentService nodeDocumentService)
        {
            _nodeDocumentService = nodeDocumentService;
        }

        public NodeDocumentDto AddNodeDocumentToNode(int nodeId, NodeDocumentDto document)
        {
            return _nodeDocumentService.AddNodeDocumentToNode(nodeId, document);
        }

        public void DeleteNodeDocument(int documentId)
        {
            // The delete operation takes a DTO, so one is built holding only the Id; all other
            // fields stay at their defaults.
            _nodeDocumentService.DeleteNodeDocument(new NodeDocumentDto { Id = documentId });
        }

        public NodeDocumentDto GetDocumentById(int documentId)
        {
            return _nodeDocumentService.GetDocumentById(documentId);
        }

        public List<NodeDocumentDto> GetNodeDocumentsForNode(int nodeId)
        {
            // ToList copies the service's sequence into a new List. A null sequence from the
            // service would make ToList throw an ArgumentNullException.
            return _nodeDocumentService.GetDocumentsForNode(nodeId).ToList();
        }

        public NodeDocumentDto SaveNodeDocument(NodeDocumentDto document, bool overrideDocumentData)
        {
            return _nodeDocumentService.UpdateNodeDocument(document, overrideDocumentData);
        }
    }
}
