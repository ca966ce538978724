/*
 * Hosts one WCF service object that answers plugin calls, mostly by forwarding them to CAD,
 * manufacturer, document and node services obtained from factory delegates on every call. Calls
 * that need user input subscribe a handler on the first session's event aggregator, publish a
 * CreateShellEvent on the application-wide aggregator, and then read whatever the handler captured
 * before unsubscribing. Session, user and language data come from the application context
 * provider. Because one instance serves every client, all callers share the injected dependencies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using AutoMapper;
using Lanvolia.WcfClient.Business.Documents;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.CadDevices;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Events.Jobs;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfClient.Plugins.Common;
using Lanvolia.WcfClient.Plugins.Common.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Microsoft.Practices.Prism.Events;
using Evlevel.Common.Extensions;

// ReSharper disable ExceptionNotDocumented

namespace Lanvolia.WcfClient.Plugins.Service
{
  /// <summary>
  /// InstanceContextMode.Single is required because PluginServiceRunner passes an existing instance
  /// to ServiceHost. IncludeExceptionDetailInFaults sends server exception details back to clients
  /// inside faults.
  /// </summary>
  [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true)]
  internal class PluginService : IPluginService
  {
    private readonly IApplicationContextProvider _applicationContextProvider;
    private readonly IEventAggregator _eventAggregator;
    /// <summary>
    /// Each operation invokes its factory, so it uses whatever instance the container supplies at
    /// the time of the call.
    /// </summary>
    private readonly Func<ICadService> _cadService;
    private readonly Func<IManufacturerService> _manufacturerService;
    private readonly Func<IDeviceDocumentServiceAccess> _deviceDocumentService;
    private readonly Func<INodeService> _nodeService;
    private readonly Func<IUploadChunkedDocument> _uploadChunkedDocument;

    public PluginService(IApplicationContextProvider applicationContextProvider, IEventAggregator eventAggregator, Func<ICadService> cadService, Func<IManufacturerService> manufacturerService, Func<IDeviceDocumentServiceAccess> deviceDocumentService, Func<INodeService> nodeService, Func<IUploadChunkedDocument> uploadChunkedDocument)
    {
      _applicationContextProvider = applicationContextProvider;
      _eventAggregator = eventAggregator;
      _cadService = cadService;
      _manufacturerService = manufacturerService;
      _deviceDocumentService = deviceDocumentService;
      _nodeService = nodeService;
      _uploadChunkedDocument = uploadChunkedDocument;
    }

    public Guid Upload(string path)
    {
      Guid? uploadIdentifier = null;
      // A new Progress with no handler is passed, so progress reports go nowhere. The identifier
      // is captured only through the callback; if the callback has not run by the time Upload
      // returns, reading Value throws InvalidOperationException.
      _uploadChunkedDocument().Upload(path, new Progress<double>(), outUploadIdentifier =>
      {
        uploadIdentifier = outUploadIdentifier;
      });
      return uploadIdentifier.Value;
    }

    public void CreateEplanPartsListImportJob(CreateEplanPartsListRequestDto request)
    {
      _cadService().CreateEplanPartsListImportJob(request);
      // The event is published only after the CAD call returns, so an exception from job creation
      // means no JobCreatedEvent.
      _applicationContextProvider.SessionManager.GetFirstSession().EventAggregator.GetEvent<JobCreatedEvent>().Publish(JobType.PartsListCadImport);
    }

    public IList<ComposedDeviceDto> GetComposedDevices(IList<int> deviceIds, int? oemId)
    {
      return _cadService().GetComposedDevices(deviceIds, oemId).EmptyListIfNull();
    }

    public IList<DeviceDocumentDto> GetDeviceDocumentsWithoutData(IList<int> deviceIds)
    {
      var response = _deviceDocumentService().GetDocumentsWithoutData(deviceIds);
      return response;
    }

    public int GetCurrentApplicationStatus()
    {
      // Returns 1 when any session has its main shell loaded, and 0 otherwise, including when
      // there are no sessions.
      return _applicationContextProvider.SessionManager.Sessions.Any(s => s.IsMainShellLoaded) ? 1 : 0;
    }

    public DevicePropertyDefinitionDto GetDevicePropertyDefinitionForNode(int nodeId)
    {
      return _cadService().GetDevicePropertyDefinitionForNode(nodeId);
    }

    public IList<DevicePropertyDefinitionDto> GetDevicePropertyDefinitionsForNode(int nodeId)
    {
      return _cadService().GetDevicePropertyDefinitionsForNode(nodeId);
    }

    public IDictionary<DeviceStatusTextEnum, string> GetDeviceStatusTexts()
    {
      return _cadService().GetDeviceStatusTexts();
    }

    public string GetGuiLanguage()
    {
      return _applicationContextProvider.User.ConfigData.Custom.GuiLanguage;
    }

    public PartsListManualDocumentDto GetManualDocumentForPartsList(int partsListId)
    {
      return _cadService().GetManualDocumentForPartsList(partsListId);
    }

    public DeviceResponseDto GetDevicesForNode(int nodeId)
    {
      return _cadService().GetDevicesForNode(nodeId);
    }

    public Dictionary<int, List<string>> GetManufacturersNames(List<int> manufacturerIds)
    {
      // Duplicate ids are collapsed before both lookups, so ids [5, 5, 7] query the cache for [5,
      // 7] once each.
      var distinctIds = manufacturerIds.Distinct().ToList();
      List<Manufacturer> manufacturers = _manufacturerService().GetManufacturersFromCache(distinctIds);
      List<ManufacturerNameMapping> variantNames = _manufacturerService().GetVariantsForManufacturers(distinctIds);
      // Manufacturers missing from the cache get no entry. A null Id is keyed as 0, and
      // ToDictionary throws ArgumentException if two manufacturers end up with the same key.
      return manufacturers.ToDictionary(x => x.Id.GetValueOrDefault(), x =>
      {
        var names = variantNames.Where(y => y.ManufacturerId == x.Id).Select(y => y.EplanName).ToList();
        // The manufacturer's own name is inserted at index 0 so it comes ahead of its variant
        // names. The list is then filtered through IsEmpty and de-duplicated by its
        // lower-invariant form.
        names.Insert(0, x.ManufacturerName);
        return names
          .Where(y => !y.IsEmpty())
          .Distinct(m => m.ToLowerInvariant())
          .ToList();
      });
    }

    public Dictionary<int, string> GetAllManufacturers()
    {
      // Keys follow the same rule as GetManufacturersNames: a null Id becomes 0, and duplicate
      // keys make ToDictionary throw.
      return _manufacturerService().GetAllManufacturersFromCache().ToDictionary(x => x.Id.GetValueOrDefault(), x => x.ManufacturerName);
    }

    public bool NodeExists(int nodeId)
    {
      return _cadService().NodeExistsForCad(nodeId);
    }

    public NodeDto GetNode(int nodeId)
    {
      return _cadService().GetNode(nodeId, null);
    }

    public IList<LanguageDto> GetLanguages()
    {
      // The languages are mapped to DTOs and sorted by Id, so clients see them in a fixed order.
      return _applicationContextProvider.Languages.EmptyListIfNull().Map<Language, LanguageDto>().OrderBy(o => o.Id).ToList();
    }

    public RuplanExportResponseDto RuplanExport(RuplanExportRequestDto dto)
    {
      return _cadService().Export(dto);
    }

    public CadSearchDeviceResponseDto SearchDevices(CadSearchDeviceRequestDto request)
    {
      return _cadService().SearchDevices(request);
    }
    /// <summary>
    /// Opens the single-device shell in editable mode. ShowDeviceInformation takes the same path
    /// with isReadOnly set to true.
    /// </summary>
    public CadDeviceDto ShowDeviceSelection(CadDeviceDto cadDeviceDto, int nodeId, CadType cadType, string identification, string plant)
    {
      return ShowDeviceSelection(cadDeviceDto, nodeId, cadType, identification, plant, false);
    }

    public IList<ComposedDeviceDto> ShowLanvoliaDeviceSelection(IEnumerable<ComposedDeviceDto> currentlySelected, int? nodeId, bool multiSelectionAllowed)
    {
      var selectedDevicesCadEntity = new List<ComposedDevice>();
      // When the caller passes null, the shell receives an empty selection list.
      if (currentlySelected != null)
        selectedDevicesCadEntity = currentlySelected.Map<ComposedDeviceDto, ComposedDevice>();
     
      List<ComposedDeviceDto> result = null;
      Action<List<ComposedDevice>> onDevicesSelectedHandler = list =>
      {
        result = list.Map<ComposedDevice, ComposedDeviceDto>();
      };

      var session = _applicationContextProvider.SessionManager.GetFirstSession();
      // The handler is subscribed before the shell is created, so a selection raised while Publish
      // runs is captured.
      session.EventAggregator.GetEvent<DevicesSelectedEvent>().Subscribe(onDevicesSelectedHandler);

      // This method does not poll after Publish. The result holds only a DevicesSelectedEvent that
      // fires before the Unsubscribe below runs.
      _eventAggregator.GetEvent<CreateShellEvent>().Publish(
          new CreateShellRequest
          {
            SessionId = session.SessionId,
            ShellName = ShellCreatorNames.SelectCadDevices,
            Parameter = new SelectCadDevicesParameter
            {
              GridSelectionMode = multiSelectionAllowed ? GridSelectionMode.MultiSelectionMode : GridSelectionMode.SingleSelectionMode,
              NodeId = nodeId,
              Mode = SelectCadDevicesShellMode.LanvoliaDevices,
              SelectedDevices = selectedDevicesCadEntity,
              ShowAllDevices = false
            }
          });

      // Unsubscribing keeps later selections from writing into this call's captured variable.
      session.EventAggregator.GetEvent<DevicesSelectedEvent>().Unsubscribe(onDevicesSelectedHandler);

      // When no selection arrived, the null result is returned as an empty list.
      return result.EmptyListIfNull();

    }

    public void ShowDeviceInformation(CadDeviceDto cadDeviceDto, int nodeId, CadType cadType, string identification, string plant)
    {
      ShowDeviceSelection(cadDeviceDto, nodeId, cadType, identification, plant, true);
    }

    public NodeDto ShowNodeSelection(int nodeId)
    {
      NodeDto selectedNodeDto = null;
      var session = _applicationContextProvider.SessionManager.GetFirstSession();
      Action<Node> onNodeSelectedHandler = x =>
      {
        selectedNodeDto = Mapper.Map<Node, NodeDto>(x);
      };

      session.EventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(onNodeSelectedHandler);

      // A nodeId of 0 or less is sent as no preselection. session.OemId.Value throws if the first
      // session has no OEM id. The method returns null when no NodeSelectedEvent arrives before
      // unsubscribing.
      _eventAggregator.GetEvent<CreateShellEvent>().Publish(
          new CreateShellRequest
          {
            SessionId = _applicationContextProvider.SessionManager.GetFirstSession().SessionId,
            ShellName = ShellCreatorNames.SelectNodeShell,
            Parameter = new SelectNodeParameter
            {

              Caption = "LID_SelectNodeShell_ChooseMflOrProject",
              PreselectedNodeId = nodeId <= 0 ? (int?)null : nodeId,
              Nodes = _nodeService().GetNodesForNodeSelectionInCadPlugins(session.OemId.Value),
            }
          });

      session.EventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(onNodeSelectedHandler);

      return selectedNodeDto;

    }

    public IList<PartsListValidationItemDto> ValidateDevicesWithNode(IList<ValidationItemDto> validationItems, int nodeId)
    {
      return _cadService().ValidateDevicesWithNode(validationItems, nodeId);
    }

    /// <summary>
    /// Shared by the selection and read-only information calls. A nodeId of 0 or less is sent as
    /// null. After publishing, it blocks the WCF call thread until the shell sets SelectionFinished
    /// on the same parameter object, then returns the captured device, or null if none was
    /// selected.
    /// </summary>
    private CadDeviceDto ShowDeviceSelection(CadDeviceDto cadDeviceDto, int nodeId, CadType cadType, string identification, string plant, bool isReadOnly)
    {
      CadDeviceDto selectedCadDeviceDto = null;
      var session = _applicationContextProvider.SessionManager.GetFirstSession();
      SelectCadDeviceParameter parameter;

      parameter = new SelectCadDeviceParameter
      {
        CadDevice = Mapper.Map<CadDeviceDto, CadDevice>(cadDeviceDto),
        NodeId = nodeId <= 0 ? (int?)null : nodeId,
        CadType = cadType,
        Identification = identification,
        Plant = plant,
        IsReadOnly = isReadOnly,
      };

      Action<CadDevice> onCadDeviceSelectedHandler = (x =>
      {
        selectedCadDeviceDto = Mapper.Map<CadDevice, CadDeviceDto>(x);
      });

      // The handler is subscribed before Publish so an event raised during shell creation is not
      // lost.
      session.EventAggregator.GetEvent<CadDeviceSelectedEvent>().Subscribe(onCadDeviceSelectedHandler);

      var request = new CreateShellRequest
      {
        SessionId = _applicationContextProvider.SessionManager.GetFirstSession().SessionId,
        ShellName = ShellCreatorNames.SelectCadDevice,
        Parameter = parameter,
      };

      _eventAggregator.GetEvent<CreateShellEvent>().Publish(request);

      // Waiting here keeps the handler attached until the shell reports that it has finished, so
      // an asynchronously raised CadDeviceSelectedEvent is still captured.
      this.IsShellFinished(parameter);

      session.EventAggregator.GetEvent<CadDeviceSelectedEvent>().Unsubscribe(onCadDeviceSelectedHandler);

      return selectedCadDeviceDto;
    }

    /// <summary>
    /// Sleeps 100 ms before each check and has no timeout, so it returns only once
    /// SelectionFinished becomes true.
    /// </summary>
    private void IsShellFinished(SelectCadDeviceParameter x)
    {
      do
      {
        System.Threading.Thread.Sleep(100);
      } while (!x.SelectionFinished);
    }
  }
}
