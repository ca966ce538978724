/*
 * Spreads one CAD-facing access over three service contracts. Parts list, node, device search and
 * property definition calls go to the Eplan contract, Export goes to the Ruplan contract, and the
 * device status texts come from the language contract. Every method is a single pass-through that
 * returns the server's answer unchanged, with no checks or caching here.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class CadServiceAccess : ICadServiceAccess
    {
        /// <summary>
        /// Each of the three channels is held as a field so that any of them satisfies the field
        /// check in WcfOperationProvider.
        /// </summary>
        private readonly IWcfEplanService _eplanService;
        private readonly IWcfRuplanService _ruplanService;
        private readonly IWcfLanguageService _languageService;

        public CadServiceAccess(IWcfEplanService eplanService, IWcfRuplanService ruplanService, IWcfLanguageService languageService)
        {
            _eplanService = eplanService;
            _ruplanService = ruplanService;
            _languageService = languageService;
        }

        public void CreateEplanPartsListImportJob(CreateEplanPartsListRequestDto request)
        {
            _eplanService.CreateEplanPartsListImportJob(request);
        }

        public PartsListManualDocumentDto GetManualDocumentForPartsList(int partsListId)
        {
            return _eplanService.GetManualDocumentForPartsList(partsListId);
        }

        public RuplanExportResponseDto Export(RuplanExportRequestDto dto)
        {
            return _ruplanService.Export(dto);
        }

        public DevicePropertyDefinitionDto GetDevicePropertyDefinitionForNode(int nodeId)
        {
            // The singular definition call maps to GetDevicePropertyDefintionDtoForNode. It is not
            // the same call as the list version below.
            return _eplanService.GetDevicePropertyDefintionDtoForNode(nodeId);
        }

        public IDictionary<DeviceStatusTextEnum, string> GetDeviceStatusTexts()
        {
            return _languageService.GetDeviceStatusTexts();
        }

        public CadSearchDeviceResponseDto SearchDevices(CadSearchDeviceRequestDto request)
        {
            return _eplanService.SearchDevices(request);
        }

        public IList<DevicePropertyDefinitionDto> GetDevicePropertyDefinitionsForNode(int nodeId)
        {
            return _eplanService.GetDevicePropertyDefintionsForNode(nodeId);
        }

        public IList<ComposedDeviceDto> GetComposedDevicesByDeviceIds(IList<int> deviceIds, int? oemId)
        {
            // A null oemId is sent as null. Any meaning it has is decided on the server.
            return _eplanService.GetComposedDevicesByDeviceIds(deviceIds, oemId);
        }

        public bool NodeExistsForCad(int nodeId)
        {
            return _eplanService.NodeExistsForCad(nodeId);
        }
    }
}
