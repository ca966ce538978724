/*
 * Declares add, get and delete for a single EplanDataPortalDocumentDto keyed by device id; the
 * getter returns one DTO, not a collection.
 */
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IEplanDataPortalDocumentServiceAccess : IServiceAccess
    {
        void AddEplanDataPortalDocumentToDevice(int deviceId, EplanDataPortalDocumentDto document);
        EplanDataPortalDocumentDto GetEplanDataPortalDocumentOfDevice(int deviceId);
        void DeleteEplanDataPortalDocumentOfDevice(int deviceId);
    }
}
