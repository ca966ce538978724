/*
 * Adds, reads and deletes the manual document attached to a parts list through the injected WCF
 * parts list manual document service. All three methods are keyed by the parts list id rather than
 * by a document id.
 */
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class PartsListManualDocumentServiceAccess : IPartsListManualDocumentServiceAccess
    {
        private readonly IWcfPartsListManualDocumentService _partsListManualDocumentService;

        public PartsListManualDocumentServiceAccess(IWcfPartsListManualDocumentService partsListManualDocumentService)
        {
            _partsListManualDocumentService = partsListManualDocumentService;
        }

        public void AddManualDocumentToPartsList(int partsListId, PartsListManualDocumentDto document)
        {
            // Adding returns nothing, so a caller that needs the stored document has to read it
            // back with GetManualDocumentOfPartsList.
            _partsListManualDocumentService.AddManualDocumentToPartsList(partsListId, document);
        }

        public PartsListManualDocumentDto GetManualDocumentOfPartsList(int partsListId)
        {
            return _partsListManualDocumentService.GetManualDocumentOfPartsList(partsListId);
        }

        public void DeleteManualDocumentOfPartsList(int partsListId)
        {
            _partsListManualDocumentService.DeleteManualDocumentOfPartsList(partsListId);
        }
    }
}
