// Stand-in of the Lanvolia server: IWcfDeviceCoverImageDocumentService over the in-memory Store; calls belong to the Session's user.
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
    public class WcfDeviceCoverImageDocumentService : IWcfDeviceCoverImageDocumentService
    {
        public void AddDeviceCoverImageDocumentToDevice(int deviceId, DeviceCoverImageDocumentDto dto)
        {
            DeleteCoverImageDocumentOfDevice(deviceId);
            WcfDocumentUploadService.AddTo("DeviceCoverImage", WcfDeviceService.Device(deviceId).Id.Value, dto);
            WcfDeviceService.Device(deviceId).HasDeviceCoverImageDocument = true;
        }

        public DeviceCoverImageDocumentDto GetCoverImageDocumentWithDocumentDataOfDevice(int deviceId) => WcfDocumentUploadService.Of<DeviceCoverImageDocumentDto>("DeviceCoverImage", deviceId).FirstOrDefault();

        public void DeleteCoverImageDocumentOfDevice(int deviceId)
        {
            WcfDocumentUploadService.RemoveFrom<DeviceCoverImageDocumentDto>("DeviceCoverImage", deviceId);
            WcfDeviceService.Device(deviceId).HasDeviceCoverImageDocument = false;
        }
    }
}
