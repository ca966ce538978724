/*
 * Attaches, reads and deletes the EPLAN Data Portal document linked to a device id. Documents are
 * mapped between the entity and its DTO on the way in and out. Every call goes to the same access
 * object, and the device id is passed through unchanged.
 */
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Services
{
    public class EplanDataPortalDocumentService : ServiceBase, IEplanDataPortalDocumentService
    {
        private readonly IEplanDataPortalDocumentServiceAccess _eplanDataPortalDocumentServiceAccess;

        public EplanDataPortalDocumentService(IEplanDataPortalDocumentServiceAccess eplanDataPortalDocumentServiceAccess)
        {
            _eplanDataPortalDocumentServiceAccess = eplanDataPortalDocumentServiceAccess;
        }

        public void AddEplanDataPortalDocumentToDevice(int deviceId, EplanDataPortalDocument document)
        {
            // The entity is mapped to the DTO before sending, so that map must be configured.
            var eplanDataPortalDocumentDto = Mapper.Map<EplanDataPortalDocument, EplanDataPortalDocumentDto>(document);
            _eplanDataPortalDocumentServiceAccess.AddEplanDataPortalDocumentToDevice(deviceId, eplanDataPortalDocumentDto);
        }

        public EplanDataPortalDocument GetEplanDataPortalDocumentOfDevice(int deviceId)
        {
            var eplanDataPortalDocumentDto = _eplanDataPortalDocumentServiceAccess.GetEplanDataPortalDocumentOfDevice(deviceId);
            // Whatever DTO the access layer returns is mapped as is. This method adds no handling
            // for a device that has no document.
            return Mapper.Map<EplanDataPortalDocumentDto, EplanDataPortalDocument>(eplanDataPortalDocumentDto);
        }

        public void DeleteEplanDataPortalDocumentOfDevice(int deviceId)
        {
            // Deletion needs only the device id, and no mapping is involved.
            _eplanDataPortalDocumentServiceAccess.DeleteEplanDataPortalDocumentOfDevice(deviceId);
        }
    }
}
