/*
 * Passes CAD, device, language, validation and node requests straight through to five injected
 * data-access interfaces and returns their results unchanged. Most methods go to the CAD access;
 * device listing, languages, device validation and node lookup each use their own access object.
 * The only state is the set of references stored by the constructor, so the methods are
 * independent and can be called in any order. GetNode is the only method with logic of its own: it
 * chooses between a direct lookup and a search within one OEM's node list.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfClient.Business.Services
{
  internal class CadService : ICadService
  {
    private readonly ICadServiceAccess _cadServiceAccess;
    private readonly ILanguageServiceAccess _languageServiceAccess;
    private readonly IQueryDevicesServiceAccess _queryDevicesServiceAccess;
    private readonly IPartsListServiceAccess _partsListServiceAccess;
    private readonly INodeServiceAccess _nodeServiceAccess;

    /// <summary>
    /// Stores each dependency as given with no null check, so a missing one only surfaces as an
    /// exception when a method that uses it is first called.
    /// </summary>
    public CadService(ICadServiceAccess cadServiceAccess, IPartsListServiceAccess partsListServiceAccess, ILanguageServiceAccess languageServiceAccess, IQueryDevicesServiceAccess queryDevicesServiceAccess, INodeServiceAccess nodeServiceAccess)
    {
      _cadServiceAccess = cadServiceAccess;
      _partsListServiceAccess = partsListServiceAccess;
      _languageServiceAccess = languageServiceAccess;
      _queryDevicesServiceAccess = queryDevicesServiceAccess;
      _nodeServiceAccess = nodeServiceAccess;
    }

    public void CreateEplanPartsListImportJob(CreateEplanPartsListRequestDto request)
    {
      _cadServiceAccess.CreateEplanPartsListImportJob(request);
    }

    public PartsListManualDocumentDto GetManualDocumentForPartsList(int partsListId)
    {
      return _cadServiceAccess.GetManualDocumentForPartsList(partsListId);
    }

    public RuplanExportResponseDto Export(RuplanExportRequestDto dto)
    {
      return _cadServiceAccess.Export(dto);
    }

    /// <summary>
    /// Forwards to the access call keyed by device IDs, passing the optional OEM ID through
    /// untouched, null included.
    /// </summary>
    public IList<ComposedDeviceDto> GetComposedDevices(IList<int> deviceIds, int? oemId)
    {
      return _cadServiceAccess.GetComposedDevicesByDeviceIds(deviceIds, oemId);
    }

    /// <summary>
    /// Liefert die definition der Gerätemerkmale eines Schaltplanknotens und der übergeordneten Schaltpläne. 
    /// </summary>
    public DevicePropertyDefinitionDto GetDevicePropertyDefinitionForNode(int nodeId)
    {
      return _cadServiceAccess.GetDevicePropertyDefinitionForNode(nodeId);
    }

    /// <summary>
    /// Liefert die Listen der Wertewerte (Ausprägungen) der Geräteeigenschaften eines Sachplanknotens und der darüber liegenden Schaltpläne.
    /// </summary>
    public IList<DevicePropertyDefinitionDto> GetDevicePropertyDefinitionsForNode(int nodeId)
    {
      return _cadServiceAccess.GetDevicePropertyDefinitionsForNode(nodeId);
    }

    /// <summary>
    /// Ermittelt die Texte für den Devicestatus
    /// </summary>
    /// <returns>Liste der Devicestatustexte</returns>
    public IDictionary<DeviceStatusTextEnum, string> GetDeviceStatusTexts()
    {
      return _cadServiceAccess.GetDeviceStatusTexts();
    }

    /// <summary>
    /// Loads the devices for a node.
    /// </summary>
    public DeviceResponseDto GetDevicesForNode(int nodeId)
    {
      return _queryDevicesServiceAccess.GetDevicesForNode(nodeId);
    }

    public IList<Lanvolia.WcfDto.Dtos.LanguageDto> GetLanguages()
    {
      return _languageServiceAccess.GetLanguages();
    }
    
    public CadSearchDeviceResponseDto SearchDevices(CadSearchDeviceRequestDto request)
    {
      return _cadServiceAccess.SearchDevices(request);
    }

    /// <summary>
    /// Validation goes to the parts-list access, not the CAD access, even though the items are
    /// checked against a node.
    /// </summary>
    public IList<PartsListValidationItemDto> ValidateDevicesWithNode(IList<ValidationItemDto> validationItems, int nodeId)
    {
      return _partsListServiceAccess.ValidateDevicesWithNode(validationItems, nodeId);
    }

    public NodeDto GetNode(int nodeId, int? oemId)
    {
      // Without an OEM ID the node is loaded directly by its ID, with no OEM restriction.
      if (oemId == null)
        return _nodeServiceAccess.LoadNodeById(nodeId);

      // With an OEM ID, all nodes of that OEM are loaded and the first whose Id matches is
      // returned, or the default value when none does; for example, nodeId 7 with oemId 3 yields
      // nothing if node 7 exists but is not in OEM 3's list.
      return _nodeServiceAccess.LoadNodes(oemId.Value).FirstOrDefault(x => x.Id==nodeId);
    }

    public bool NodeExistsForCad(int nodeId)
    {
      return _cadServiceAccess.NodeExistsForCad(nodeId);
    }
  }
}
