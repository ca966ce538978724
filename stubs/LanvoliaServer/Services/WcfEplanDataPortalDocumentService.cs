// Stand-in of the Lanvolia server: IWcfEplanDataPortalDocumentService over the in-memory Store; calls belong to the Session's user.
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
    public class WcfEplanDataPortalDocumentService : IWcfEplanDataPortalDocumentService
    {
        public void AddEplanDataPortalDocumentToDevice(int deviceId, EplanDataPortalDocumentDto dto)
        {
            DeleteEplanDataPortalDocumentOfDevice(deviceId);
            WcfDocumentUploadService.AddTo("EplanDataPortal", WcfDeviceService.Device(deviceId).Id.Value, dto);
            WcfDeviceService.Device(deviceId).HasEplanDataPortalDocument = true;
        }

        public EplanDataPortalDocumentDto GetEplanDataPortalDocumentOfDevice(int deviceId) => WcfDocumentUploadService.Of<EplanDataPortalDocumentDto>("EplanDataPortal", deviceId).FirstOrDefault();

        public void DeleteEplanDataPortalDocumentOfDevice(int deviceId)
        {
            WcfDocumentUploadService.RemoveFrom<EplanDataPortalDocumentDto>("EplanDataPortal", deviceId);
            WcfDeviceService.Device(deviceId).HasEplanDataPortalDocument = false;
        }
    }
}
