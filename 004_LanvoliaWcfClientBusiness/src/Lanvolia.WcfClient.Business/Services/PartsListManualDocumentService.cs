/*
 * Forwards adding, reading and deleting the manual document of a parts list, identified by its id,
 * to the injected IPartsListManualDocumentServiceAccess. PartsListManualDocument is mapped to and
 * from its DTO with AutoMapper on the way, while deleting sends only the id.
 */
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Services
{
    public class PartsListManualDocumentService : ServiceBase, IPartsListManualDocumentService
    {
        private readonly IPartsListManualDocumentServiceAccess _partsListManualDocumentServiceAccess;

        public PartsListManualDocumentService(IPartsListManualDocumentServiceAccess partsListManualDocumentServiceAccess)
        {
            _partsListManualDocumentServiceAccess = partsListManualDocumentServiceAccess;
        }

        public void AddManualDocumentToPartsList(int partsListId, PartsListManualDocument document)
        {
            // The entity is mapped to a new DTO inside the call, and nothing comes back, so the
            // caller's document object is left as it was.
            _partsListManualDocumentServiceAccess.AddManualDocumentToPartsList(partsListId, Mapper.Map<PartsListManualDocument, PartsListManualDocumentDto>(document));
        }

        public PartsListManualDocument GetManualDocumentOfPartsList(int partsListId)
        {
            var document = _partsListManualDocumentServiceAccess.GetManualDocumentOfPartsList(partsListId);

            return Mapper.Map<PartsListManualDocumentDto, PartsListManualDocument>(document);
        }

        public void DeleteManualDocumentOfPartsList(int partsListId)
        {
            _partsListManualDocumentServiceAccess.DeleteManualDocumentOfPartsList(partsListId);
        }
    }
}
