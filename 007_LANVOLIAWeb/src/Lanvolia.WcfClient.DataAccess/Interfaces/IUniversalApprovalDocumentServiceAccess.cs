/*
 * Declares update, delete and list calls for a universal approval's documents.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IUniversalApprovalDocumentServiceAccess : IServiceAccess
    {
        /// <summary>
        /// overrideDocumentData is a caller-chosen flag, and the updated DTO is returned for
        /// further use.
        /// </summary>
        UniversalApprovalDocumentDto UpdateUniversalApprovalDocument(UniversalApprovalDocumentDto dto, bool overrideDocumentData);
        void DeleteUniversalApprovalDocument(UniversalApprovalDocumentDto dto);
        IList<UniversalApprovalDocumentDto> GetDocumentsForUniversalApproval(int universalApprovalId);
    }
}
