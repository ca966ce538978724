// Stand-in of the Lanvolia server: IWcfEplanService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfEplanService : IWcfEplanService
    {
        public void CreateEplanPartsListImportJob(CreateEplanPartsListRequestDto request)
        {
            request.PartsList.PartsListType = PartsListTypeEnum.Eplan;
            request.PartsList.PartsListItems = request.PartsListItem;
            // Each item is resolved as the Excel import's are. The add-in sends device 0 for an article bound to no device: such an item, as any whose device is unknown, is unresolved.
            request.PartsListItem.ToList().ForEach(i => WcfPartsListService.Resolve(i, Store.Get<DeviceDto>(i.DeviceId)));
            PartsListDto partsList = new WcfPartsListService().SavePartsList(request.PartsList);
            if (request.PartsListManualDocumentToAddAfterImport != null)
            {
                new WcfPartsListManualDocumentService().AddManualDocumentToPartsList(partsList.Id.Value, request.PartsListManualDocumentToAddAfterImport);
            }

            var parameters = new PartsListCadImportJobParametersDto();
            WcfReportService.Run(JobTypeEnum.PartsListCadImport, parameters, null, t => new PartsListCadImportJobResultDto { ImportedPartsList = partsList });
        }

        public PartsListManualDocumentDto GetManualDocumentForPartsList(int partsListId) => new WcfPartsListManualDocumentService().GetManualDocumentOfPartsList(partsListId);

        public DevicePropertyDefinitionDto GetDevicePropertyDefintionDtoForNode(int nodeId)
        {
            NodeDto node = WcfNodeService.Node(nodeId);
            int? id = node.DefaultDevicePropertyDefinitionId ?? node.InheritedDefaultDevicePropertyDefinitionId;
            return id != null ? Store.Get<DevicePropertyDefinitionDto>(id) : GetDevicePropertyDefintionsForNode(nodeId).FirstOrDefault();
        }

        public CadSearchDeviceResponseDto SearchDevices(CadSearchDeviceRequestDto request)
        {
            return new CadSearchDeviceResponseDto
            {
                SearchItems = request.SearchItems.Select(item =>
                {
                    int? mapped = request.CustomManufacturerMappings?.FirstOrDefault(m => string.Equals(m.ManufcaturerName, item.ManufacturerName, StringComparison.OrdinalIgnoreCase))?.ManufcaturerId
                        ?? Store.All<ManufacturerNameMappingDto>().FirstOrDefault(m => string.Equals(m.EplanName, item.ManufacturerName, StringComparison.OrdinalIgnoreCase))?.ManufacturerId;
                    DeviceDto device = Store.All<DeviceDto>().FirstOrDefault(d => string.Equals(d.ArticleNumber, item.ArticleNumber, StringComparison.OrdinalIgnoreCase)
                        && (mapped != null ? d.ManufacturerId == mapped : string.Equals(d.ManufacturerName, item.ManufacturerName, StringComparison.OrdinalIgnoreCase) || string.Equals(d.ManufacturerName, item.LongManufacturerName, StringComparison.OrdinalIgnoreCase)));
                    return new CadSearchDeviceResponseItemDto { ArticleNumber = item.ArticleNumber, ArticleType = item.ArticleType, ManufacturerName = item.ManufacturerName, LongManufacturerName = item.LongManufacturerName, ComposedDevice = device == null ? null : WcfDeviceService.Composed(device) };
                }).ToList(),
            };
        }

        public IList<DevicePropertyDefinitionDto> GetDevicePropertyDefintionsForNode(int nodeId) => new WcfDeviceService().GetDevicePropertyDefinitionsForNode(nodeId);

        public IList<ComposedDeviceDto> GetComposedDevicesByDeviceIds(IList<int> deviceIds, int? oemId) => deviceIds.Select(id => Store.Get<DeviceDto>(id)).Where(d => d != null).Select(WcfDeviceService.Composed).ToList();

        public bool NodeExistsForCad(int nodeId) => Store.Get<NodeDto>(nodeId)?.AllowAssignmentToCae == true;

    }
}
