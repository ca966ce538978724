/*
 * Forwards universal approval document updates, deletes and lookups to the injected WCF service
 * and returns its results unchanged, keeping no state.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class UniversalApprovalDocumentServiceAccess : IUniversalApprovalDocumentServiceAccess
    {
        private readonly IWcfUniversalApprovalDocumentService _service;

        public UniversalApprovalDocumentServiceAccess(IWcfUniversalApprovalDocumentService service)
        {
            _service = service;
        }

        /// <summary>
        /// overrideDocumentData is handed to the service as is; what it changes is decided there.
        /// The returned DTO comes from the service, not from the one passed in.
        /// </summary>
        public UniversalApprovalDocumentDto UpdateUniversalApprovalDocument(UniversalApprovalDocumentDto dto, bool overrideDocumentData)
        {
            return _service.UpdateUniversalApprovalDocument(dto, overrideDocumentData);
        }

        public void DeleteUniversalApprovalDocument(UniversalApprovalDocumentDto dto)
        {
            _service.DeleteUniversalApprovalDocument(dto);
        }

        /// <summary>
        /// Returns the service's list for the given approval id directly, with no copy or null
        /// handling.
        /// </summary>
        public IList<UniversalApprovalDocumentDto> GetDocumentsForUniversalApproval(int universalApprovalId)
        {
            return _service.GetDocumentsForUniversalApproval(universalApprovalId);
        }
    }
}
