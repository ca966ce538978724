/*
 * Declares the CAD operations a client reaches through IServiceAccess: import and export jobs for
 * parts lists, device searches and lookups, and device property definitions per node. Requests go
 * out as request DTOs, or as plain ids, and answers come back as response DTOs, lists, or a
 * dictionary of status texts keyed by enum.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface ICadServiceAccess : IServiceAccess
    {
        void CreateEplanPartsListImportJob(CreateEplanPartsListRequestDto request);
        PartsListManualDocumentDto GetManualDocumentForPartsList(int partsListId);
        RuplanExportResponseDto Export(RuplanExportRequestDto dto);
        DevicePropertyDefinitionDto GetDevicePropertyDefinitionForNode(int nodeId);
        IDictionary<DeviceStatusTextEnum, string> GetDeviceStatusTexts();
        CadSearchDeviceResponseDto SearchDevices(CadSearchDeviceRequestDto request);
        IList<DevicePropertyDefinitionDto> GetDevicePropertyDefinitionsForNode(int nodeId);
        IList<ComposedDeviceDto> GetComposedDevicesByDeviceIds(IList<int> deviceIds, int? oemId);
        bool NodeExistsForCad(int nodeId);
    }
}
