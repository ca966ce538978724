// Stand-in of the Lanvolia server: IWcfNodeDocumentService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfNodeDocumentService : IWcfNodeDocumentService
    {
        public NodeDocumentDto AddNodeDocumentToNode(int nodeId, NodeDocumentDto nodeDocumentDto) => WcfDocumentUploadService.AddTo("Node", WcfNodeService.Node(nodeId).Id.Value, nodeDocumentDto);

        public void DeleteNodeDocument(NodeDocumentDto nodeDocumentDto) => WcfDocumentUploadService.Delete(nodeDocumentDto);

        public NodeDocumentDto GetDocumentById(int nodeDocumentId) => Store.Get<NodeDocumentDto>(nodeDocumentId);

        public IList<NodeDocumentDto> GetDocumentsForNode(int nodeId) => WcfDocumentUploadService.Of<NodeDocumentDto>("Node", nodeId);

        public NodeDocumentDto UpdateNodeDocument(NodeDocumentDto nodeDocumentDto, bool overrideDocumentData) => WcfDocumentUploadService.Update(nodeDocumentDto, overrideDocumentData);
    }
}
