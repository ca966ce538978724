/*
 * Declares add, get and delete calls for a parts list's manual document, all keyed only by the
 * parts list id, with no separate document id in any signature.
 */
using Lanvolia.WcfDto;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IPartsListManualDocumentServiceAccess : IServiceAccess
    {
        void AddManualDocumentToPartsList(int partsListId, PartsListManualDocumentDto document);
        PartsListManualDocumentDto GetManualDocumentOfPartsList(int partsListId);
        void DeleteManualDocumentOfPartsList(int partsListId);
    }
}
