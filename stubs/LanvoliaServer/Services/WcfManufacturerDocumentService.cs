// Stand-in of the Lanvolia server: IWcfManufacturerDocumentService over the in-memory Store; calls belong to the Session's user.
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
    public class WcfManufacturerDocumentService : IWcfManufacturerDocumentService
    {
        public ManufacturerDocumentDto AddManufacturerDocumentToManufacturer(int manufacturerId, ManufacturerDocumentDto dto) => WcfDocumentUploadService.AddTo("Manufacturer", manufacturerId, dto);

        public void DeleteManufacturerDocument(ManufacturerDocumentDto dto) => WcfDocumentUploadService.Delete(dto);

        public IList<ManufacturerDocumentDto> GetDocumentsForManufacturer(int manufacturerId) => WcfDocumentUploadService.Of<ManufacturerDocumentDto>("Manufacturer", manufacturerId);

        public ManufacturerDocumentDto UpdateManufacturerDocument(ManufacturerDocumentDto dto, bool overrideDocumentData) => WcfDocumentUploadService.Update(dto, overrideDocumentData);
    }
}
