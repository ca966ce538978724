/*
 * Declares the WCF operations a CAD plugin can call on the running client. These cover uploading a
 * path, creating a parts-list import job, lookups of devices, documents, nodes, manufacturers,
 * languages and texts, and the Show… operations, three of which return a value. Each method marked
 * OperationContract crosses the channel by serialisation, so arguments and results are copies, not
 * the client's live objects. ApplicationStatus holds the meaning of the status integer.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfClient.Plugins.Common.Interfaces
{
    /// <summary>
    /// The client's service for CAD plugins, hosted by the client on a named pipe (ServiceConfiguration.EndPointAddress).
    /// </summary>
    [ServiceContract]
    public interface IPluginService
    {
        /// <summary>
        /// Only the path string crosses the channel, not the file's bytes, so the file must be
        /// reachable from the client process under that path.
        /// </summary>
        [OperationContract]
        Guid Upload(string path);

        [OperationContract]
        void CreateEplanPartsListImportJob(CreateEplanPartsListRequestDto request);

        /// <summary>
        /// oemId is nullable, so callers may pass no OEM at all.
        /// </summary>
        [OperationContract]
        IList<ComposedDeviceDto> GetComposedDevices(IList<int> deviceIds, int? oemId);

        [OperationContract]
        IList<DeviceDocumentDto> GetDeviceDocumentsWithoutData(IList<int> deviceIds);

        /// <summary>
        /// One of the values of ApplicationStatus.
        /// </summary>
        [OperationContract]
        int GetCurrentApplicationStatus();

        [OperationContract]
        DevicePropertyDefinitionDto GetDevicePropertyDefinitionForNode(int nodeId);

        [OperationContract]
        IList<DevicePropertyDefinitionDto> GetDevicePropertyDefinitionsForNode(int nodeId);

        [OperationContract]
        IDictionary<DeviceStatusTextEnum, string> GetDeviceStatusTexts();

        [OperationContract]
        string GetGuiLanguage();

        [OperationContract]
        PartsListManualDocumentDto GetManualDocumentForPartsList(int partsListId);

        [OperationContract]
        DeviceResponseDto GetDevicesForNode(int nodeId);

        /// <summary>
        /// Both manufacturer lookups use concrete Dictionary and List types, which the data
        /// contract serialiser sends as plain collections.
        /// </summary>
        [OperationContract]
        Dictionary<int, List<string>> GetManufacturersNames(List<int> manufacturerIds);

        [OperationContract]
        Dictionary<int, string> GetAllManufacturers();

        [OperationContract]
        bool NodeExists(int nodeId);

        [OperationContract]
        NodeDto GetNode(int nodeId);

        [OperationContract]
        IList<LanguageDto> GetLanguages();

        [OperationContract]
        RuplanExportResponseDto RuplanExport(RuplanExportRequestDto dto);

        [OperationContract]
        CadSearchDeviceResponseDto SearchDevices(CadSearchDeviceRequestDto request);

        [OperationContract]
        CadDeviceDto ShowDeviceSelection(CadDeviceDto cadDeviceDto, int nodeId, CadType cadType, string identification, string plant);

        /// <summary>
        /// nodeId is optional here, unlike in ShowDeviceSelection and ShowDeviceInformation, which
        /// both need a node.
        /// </summary>
        [OperationContract]
        IList<ComposedDeviceDto> ShowLanvoliaDeviceSelection(IEnumerable<ComposedDeviceDto> currentlySelected, int? nodeId, bool multiSelectionAllowed);

        [OperationContract]
        void ShowDeviceInformation(CadDeviceDto cadDeviceDto, int nodeId, CadType cadType, string identification, string plant);

        [OperationContract]
        NodeDto ShowNodeSelection(int nodeId);

        [OperationContract]
        IList<PartsListValidationItemDto> ValidateDevicesWithNode(IList<ValidationItemDto> validationItems, int nodeId);
    }
}
