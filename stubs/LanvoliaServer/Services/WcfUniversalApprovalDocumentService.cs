// Stand-in of the Lanvolia server: IWcfUniversalApprovalDocumentService over the in-memory Store; calls belong to the Session's user.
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
    public class WcfUniversalApprovalDocumentService : IWcfUniversalApprovalDocumentService
    {
        public UniversalApprovalDocumentDto UpdateUniversalApprovalDocument(UniversalApprovalDocumentDto dto, bool overrideDocumentData)
        {
            return dto.Id == null ? dto : WcfDocumentUploadService.Update(dto, overrideDocumentData);
        }

        public void DeleteUniversalApprovalDocument(UniversalApprovalDocumentDto dto) => WcfDocumentUploadService.Delete(dto);

        public IList<UniversalApprovalDocumentDto> GetDocumentsForUniversalApproval(int universalApprovalId) => WcfDocumentUploadService.Of<UniversalApprovalDocumentDto>("UniversalApproval", universalApprovalId);
    }
}
