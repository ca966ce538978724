// Stand-in of the Lanvolia server: IWcfPartsListManualDocumentService over the in-memory Store; calls belong to the Session's user.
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
    public class WcfPartsListManualDocumentService : IWcfPartsListManualDocumentService
    {
        public void AddManualDocumentToPartsList(int partsListId, PartsListManualDocumentDto dto)
        {
            PartsListDto partsList = Store.Get<PartsListDto>(partsListId) ?? throw new ArgumentException("Unknown parts list " + partsListId);
            DeleteManualDocumentOfPartsList(partsListId);
            partsList.PartsListManualDocumentName = WcfDocumentUploadService.AddTo("PartsList", partsListId, dto).DocumentName;
        }

        public PartsListManualDocumentDto GetManualDocumentOfPartsList(int partsListId) => WcfDocumentUploadService.Of<PartsListManualDocumentDto>("PartsList", partsListId).FirstOrDefault();

        public void DeleteManualDocumentOfPartsList(int partsListId)
        {
            WcfDocumentUploadService.RemoveFrom<PartsListManualDocumentDto>("PartsList", partsListId);
            Store.Get<PartsListDto>(partsListId).PartsListManualDocumentName = null;
        }
    }
}
