/*
 * Adds, reads and deletes the Eplan data portal document of a device. Each method is one
 * pass-through call to the data portal document contract, keyed by device id.
 */
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class EplanDataPortalDocumentServiceAccess : IEplanDataPortalDocumentServiceAccess
    {
        private readonly IWcfEplanDataPortalDocumentService _eplanDataPortalDocumentService;

        public EplanDataPortalDocumentServiceAccess(IWcfEplanDataPortalDocumentService eplanDataPortalDocumentService)
        {
            _eplanDataPortalDocumentService = eplanDataPortalDocumentService;
        }

        public void AddEplanDataPortalDocumentToDevice(int deviceId, EplanDataPortalDocumentDto document)
        {
            // The device id and the document DTO go out together, and no result is returned.
            _eplanDataPortalDocumentService.AddEplanDataPortalDocumentToDevice(deviceId, document);
        }

        public EplanDataPortalDocumentDto GetEplanDataPortalDocumentOfDevice(int deviceId)
        {
            // Returns the server's DTO for the device unchanged.
            return _eplanDataPortalDocumentService.GetEplanDataPortalDocumentOfDevice(deviceId);
        }

        public void DeleteEplanDataPortalDocumentOfDevice(int deviceId)
        {
            _eplanDataPortalDocumentService.DeleteEplanDataPortalDocumentOfDevice(deviceId);
        }
    }
}
