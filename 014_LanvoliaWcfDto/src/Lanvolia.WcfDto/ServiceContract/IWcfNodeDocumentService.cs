/*
 * Declares the WCF contract for node documents: add one to a node by node id, fetch one by its id
 * or all for a node, update, and delete. The meaning of the overrideDocumentData flag on update is
 * left to the service.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfDto.ServiceContract
{
    [StandardFaults]
    [ServiceContract]
    public interface IWcfNodeDocumentService : IContract
    {
        [OperationContract]
        NodeDocumentDto AddNodeDocumentToNode(int nodeId, NodeDocumentDto nodeDocumentDto);

        [OperationContract]
        void DeleteNodeDocument(NodeDocumentDto nodeDocumentDto);

        [OperationContract]
        NodeDocumentDto GetDocumentById(int nodeDocumentId);

        [OperationContract]
        IList<NodeDocumentDto> GetDocumentsForNode(int nodeId);

        [OperationContract]
        NodeDocumentDto UpdateNodeDocument(NodeDocumentDto nodeDocumentDto, bool overrideDocumentData);
    }
}
