/*
 * Declares the operations the plugin calls on its service: starting a client, with an option to
 * wait until it is online or a timeout passes; device and node selection that return DTOs; showing
 * device details; an export request and response; language lookups; composed devices by ID; and
 * validation of items against a node.
 */
using System.Collections.Generic;

using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;

namespace Lanvolia.WcfClient.Plugins.Ruplan.Interfaces
{
  interface IRuplanService
  {
    bool TryStartClient(bool waitTillClientIsOnlineOrTimeout);

    CadDeviceDto ShowDeviceSelection(CadDeviceDto cadDeviceDto, int nodeId, string identification, string plant);

    void ShowDeviceInformation(CadDeviceDto cadDeviceDto, int nodeId, string identification, string plant);

    NodeDto ShowNodeSelection(int nodeId);

    RuplanExportResponseDto RuplanExport(RuplanExportRequestDto request);

    IList<LanguageDto> GetLanguages();

    IList<ComposedDeviceDto> GetComposedDevices(IList<int> deviceIds);

    string GetGuiLanguage();

    IEnumerable<PartsListValidationItemDto> ValidateDevicesWithNode(IList<ValidationItemDto> validationItems, int nodeId);
  }
}
