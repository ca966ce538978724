/*
 * Maps universal approval document entities to DTOs and back through the static AutoMapper
 * configuration, around calls to one injected access object. These calls update, delete and list
 * the documents of a universal approval. This class is internal and, unlike the other services,
 * has no base class.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Services
{
    internal class UniversalApprovalDocumentService : IUniversalApprovalDocumentService
    {
        private readonly IUniversalApprovalDocumentServiceAccess _serviceAccess;

        public UniversalApprovalDocumentService(IUniversalApprovalDocumentServiceAccess serviceAccess)
        {
            _serviceAccess = serviceAccess;
        }

        /// <summary>
        /// Returns an entity mapped from the DTO the access layer sends back, not the instance
        /// passed in. overrideDocumentData is forwarded unchanged.
        /// </summary>
        public UniversalApprovalDocument UpdateUniversalApprovalDocument(UniversalApprovalDocument document, bool overrideDocumentData)
        {
            var documentDto = AutoMapper.Mapper.Map<UniversalApprovalDocument, UniversalApprovalDocumentDto>(document);
            var savedDocumentDto = _serviceAccess.UpdateUniversalApprovalDocument(documentDto, overrideDocumentData);
            return AutoMapper.Mapper.Map<UniversalApprovalDocumentDto, UniversalApprovalDocument>(savedDocumentDto);
        }

        /// <summary>
        /// The whole document is mapped to a DTO and sent, not only its id.
        /// </summary>
        public void DeleteUniversalApprovalDocument(UniversalApprovalDocument document)
        {
            var documentDto = AutoMapper.Mapper.Map<UniversalApprovalDocument, UniversalApprovalDocumentDto>(document);
            _serviceAccess.DeleteUniversalApprovalDocument(documentDto);
        }

        /// <summary>
        /// Takes only the approval id; the DTO list in the reply is converted with the Map list
        /// extension.
        /// </summary>
        public IList<UniversalApprovalDocument> GetDocumentsForUniversalApproval(int universalApprovalId)
        {
            var documentDtos = _serviceAccess.GetDocumentsForUniversalApproval(universalApprovalId);
            return documentDtos.Map<UniversalApprovalDocumentDto, UniversalApprovalDocument>();
        }
    }
}
