/*
 * Converts NodeDocument entities to NodeDocumentDto objects with AutoMapper, hands them to the
 * injected data-access object, and converts the results back. Add and save copy the returned DTO
 * into the caller's own document instance, so the caller sees whatever values the access layer
 * sent back.
 */
using System.Collections.Generic;
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Services
{
    public class NodeDocumentService : ServiceBase, INodeDocumentService
    {
        private readonly INodeDocumentServiceAccess _nodeDocumentServiceAccess;

        public NodeDocumentService(INodeDocumentServiceAccess nodeDocumentServiceAccess)
        {
            _nodeDocumentServiceAccess = nodeDocumentServiceAccess;
        }

        public void AddNodeDocumentToNode(int nodeId, NodeDocument document)
        {
            var documentDto = Mapper.Map<NodeDocument, NodeDocumentDto>(document);
            documentDto = _nodeDocumentServiceAccess.AddNodeDocumentToNode(nodeId, documentDto);
            // Maps onto the existing document rather than returning a new one, so the caller's
            // reference is updated in place.
            Mapper.Map(documentDto, document);
        }

        public void DeleteNodeDocument(int documentId)
        {
            _nodeDocumentServiceAccess.DeleteNodeDocument(documentId);
        }

        public List<NodeDocument> GetDocumentsForNode(int nodeId)
        {
            // The returned DTO list is converted element by element through the Map extension
            // method.
            return _nodeDocumentServiceAccess.GetNodeDocumentsForNode(nodeId).Map<NodeDocumentDto, NodeDocument>();
        }


        public NodeDocument GetDocumentById(int documentId)
        {
            return Mapper.Map<NodeDocumentDto, NodeDocument>(
                _nodeDocumentServiceAccess.GetDocumentById(documentId));
        }

        public void SaveNodeDocument(NodeDocument document, bool overrideDocumentData)
        {
            // Uses the same round trip as adding; overrideDocumentData is passed to the access
            // layer unchanged.
            Mapper.Map(_nodeDocumentServiceAccess.SaveNodeDocument(Mapper.Map<NodeDocument, NodeDocumentDto>(document),
                overrideDocumentData), document);
        }
    }
}
