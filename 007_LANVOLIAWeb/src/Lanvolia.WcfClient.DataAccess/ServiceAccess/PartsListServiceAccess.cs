/*
 * Forwards parts list work to the injected WCF parts list service: deleting, importing, loading,
 * saving, validating, exporting, reporting and downloading templates. A few methods adapt their
 * arguments before the call: the reanalysis ids are copied into a list, and each validation method
 * fixes the service's third boolean argument. Results come back as the service returns them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class PartsListServiceAccess : IPartsListServiceAccess
    {
        private readonly IWcfPartsListService _partsListService;

        public PartsListServiceAccess(IWcfPartsListService partsListService)
        {
            _partsListService = partsListService;
        }

        public void DeletePartsLists(IList<PartsListDto> partsListDtos)
        {
            // The whole list is deleted in one call to the service's singular-named
            // DeletePartsList.
            _partsListService.DeletePartsList(partsListDtos);
        }

        public void ImportPartsList(string fileName, int nodeId, Guid uploadIdentifier)
        {
            // Import is handed to the service as a job creation with the file name, the target
            // node and the upload identifier. Nothing is returned here.
            _partsListService.CreateImportPartsListJob(fileName, nodeId, uploadIdentifier);
        }

        public IEnumerable<PartsListDto> LoadPartsListByNodeId(int nodeId)
        {
            return _partsListService.GetPartsListsForNode(nodeId);
        }

        public int ReanalyzeAndValidateMultiplePartsListsJob(IEnumerable<int> partslistIds)
        {
            // ToList copies the ids into a List for the service. A null argument throws
            // ArgumentNullException from ToList before any call is made. The int result is passed
            // back unchanged.
            return _partsListService.ReanalyzeAndValidatePartsListJob(partslistIds.ToList());
        }

        public PartsListDto SavePartsList(PartsListDto partsList)
        {
            return _partsListService.SavePartsList(partsList);
        }

        public IList<PartsListValidationItemDto> ValidateDevicesWithNode(IList<ValidationItemDto> validationItems, int nodeId)
        {
            // The service's third argument is fixed to false here, so callers cannot set it.
            return _partsListService.ValidateDevicesWithNode(validationItems, nodeId, false);
        }

        public PartsListExcelTemplateDto ExportPartslist(PartsListExportInformationDto dto)
        {
            return _partsListService.ExportPartsList(dto);
        }

        public IList<OrderListItemDto> GetPartsListsItemsForPartsListsAsOrderList(IList<int> partsListIds, bool resolveDeviceGroups)
        {
            return _partsListService.GetPartsListsItemsForPartsListsAsOrderList(partsListIds, resolveDeviceGroups);
        }

        public IList<PartsListItemDto> GetPartsListsItemsForPartsLists(IList<int> partsListsIds, bool resolveDeviceGroups)
        {
            return _partsListService.GetPartsListsItemsForPartsLists(partsListsIds, resolveDeviceGroups);
        }

        public IList<OrderListValidationItemDto> ValidatePartsListWithDeviceListAsOrderList(int partsListsId, int deviceListId)
        {
            // The order-list variant passes true as the third argument. The parts-list variant
            // below passes false with the same two ids.
            return _partsListService.ValidatePartsListWithDeviceListAsOrderList(partsListsId, deviceListId, true);
        }

        public IList<PartsListValidationItemDto> ValidatePartsListWithDeviceListAsPartsList(int partsListsId, int deviceListId)
        {
            return _partsListService.ValidatePartsListWithDeviceList(partsListsId, deviceListId, false);
        }

        public int CreatePartsListReportAsPdf(PartsListReportInformationDto partsListReportInformationDto)
        {
            return _partsListService.CreatePartsListReportAsPdf(partsListReportInformationDto);
        }

        public PartsListDto GetPartsListById(int partsListId)
        {
            return _partsListService.GetPartsListsById(partsListId);
        }

        public byte[] DownloadPartsListImportTemplate(PartsListTemplateInformationDto partsListTemplateInformationDto)
        {
            return _partsListService.DownloadPartsListImportTemplate(partsListTemplateInformationDto);
        }
    }
}
