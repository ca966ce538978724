/*
 * Declares the WCF contract for a parts list's manual document, keyed only by parts list id. The
 * add operation returns nothing, so callers read the stored document through
 * GetManualDocumentOfPartsList.
 */
using System.ServiceModel;
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfDto.ServiceContract
{
    [StandardFaults]
    [ServiceContract]
    public interface IWcfPartsListManualDocumentService : IContract
    {
        [OperationContract]
        void AddManualDocumentToPartsList(int partsListId, PartsListManualDocumentDto dto);

        [OperationContract]
        PartsListManualDocumentDto GetManualDocumentOfPartsList(int partsListId);

        [OperationContract]
        void DeleteManualDocumentOfPartsList(int partsListId);
    }
}
