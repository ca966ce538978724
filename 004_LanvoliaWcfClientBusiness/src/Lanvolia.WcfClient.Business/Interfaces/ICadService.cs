/*
 * Declares service calls exchanging WCF DTOs: an export, device and node lookups by id with a
 * nullable oemId, device validation against a node, creation of an import job, a device search,
 * and reads of languages, property definitions and status texts.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfClient.Business.Interfaces
{
    public interface ICadService
    {
        RuplanExportResponseDto Export(WcfDto.Dtos.Request.RuplanExportRequestDto dto);
        IList<ComposedDeviceDto> GetComposedDevices(IList<int> deviceIds, int? oemId);
        DeviceResponseDto GetDevicesForNode(int nodeId);
        NodeDto GetNode(int nodeId, int? oemId);
        bool NodeExistsForCad(int nodeId);
        IList<PartsListValidationItemDto> ValidateDevicesWithNode(IList<ValidationItemDto> validationItems, int nodeId);
        void CreateEplanPartsListImportJob(CreateEplanPartsListRequestDto request);
        PartsListManualDocumentDto GetManualDocumentForPartsList(int partsListId);
        CadSearchDeviceResponseDto SearchDevices(CadSearchDeviceRequestDto request);
        IList<LanguageDto> GetLanguages();
        IList<DevicePropertyDefinitionDto> GetDevicePropertyDefinitionsForNode(int nodeId);
        DevicePropertyDefinitionDto GetDevicePropertyDefinitionForNode(int nodeId);
        /// <summary>
        /// Keyed by enum value, so each DeviceStatusTextEnum value maps to at most one string.
        /// </summary>
        IDictionary<DeviceStatusTextEnum, string> GetDeviceStatusTexts();
    }
}
