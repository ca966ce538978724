/*
 * Forwards parts-list operations from the client business layer to the parts-list service access,
 * converting between client entities and DTOs with AutoMapper and the Map extension. Most methods
 * make one remote call and map the result back. The four item-returning methods go one step
 * further: they fetch item DTOs, ask the device lookup for the devices those items refer to, and
 * combine both into PartsListItem entities. The async getter runs the synchronous lookup on the
 * thread pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Lanvolia.Common.Interfaces;
using Lanvolia.WcfClient.Business.Caching;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Services
{
    public class PartsListService : ServiceBase, IPartsListService
    {
        private readonly IPartsListServiceAccess _partsListServiceAccess;

        /// <summary>
        /// Used by the four item-returning methods to resolve the devices referenced by the item
        /// DTOs returned from the service access.
        /// </summary>
        private readonly ICacheAndLazyLoadDevices _cacheAndLazyLoadDevices;

        public PartsListService(IPartsListServiceAccess partsListServiceAccess, ICacheAndLazyLoadDevices cacheAndLazyLoadDevices)
        {
            _partsListServiceAccess = partsListServiceAccess;
            _cacheAndLazyLoadDevices = cacheAndLazyLoadDevices;
        }

        public void DeletePartsLists(IEnumerable<PartsList> partsLists)
        {
            // The mapping is declared from List to List, so the input is materialized first; the
            // whole parts lists are sent, not only their ids.
            _partsListServiceAccess.DeletePartsLists(Mapper.Map<List<PartsList>, List<PartsListDto>>(partsLists.ToList()));
        }

        public void ImportPartsList(string fileName, int nodeId, Guid uploadIdentifier)
        {
            _partsListServiceAccess.ImportPartsList(fileName, nodeId, uploadIdentifier);
        }

        public List<PartsList> LoadPartsLists(int nodeId)
        {
            var partsListDtos = _partsListServiceAccess.LoadPartsListByNodeId(nodeId);
            // The Map extension turns the returned DTO sequence into a list of PartsList entities.
            return partsListDtos.Map<PartsListDto, PartsList>();
        }

        public int ReanalyzeAndValidateMultiplePartsLists(IEnumerable<int> partslistIds)
        {
            // The int returned by the job call is passed through unchanged.
            return _partsListServiceAccess.ReanalyzeAndValidateMultiplePartsListsJob(partslistIds);
        }

        public PartsList SavePartsList(PartsList partsList)
        {
            var dto = Mapper.Map<PartsList, PartsListDto>(partsList);
            // The result is built from the DTO that SavePartsList returns, not from the input, so
            // callers should use the returned instance rather than the one they passed in.
            return Mapper.Map<PartsListDto, PartsList>(_partsListServiceAccess.SavePartsList(dto));
        }

        public PartsListExcelTemplate ExportPartslist(PartsListExportInformation exportInformation)
        {
            var excelTemplateDto =
                _partsListServiceAccess.ExportPartslist(Mapper.Map<PartsListExportInformation, PartsListExportInformationDto>(exportInformation));
            return Mapper.Map<PartsListExcelTemplateDto, PartsListExcelTemplate>(excelTemplateDto);
        }

        public IEnumerable<PartsListItem> GetPartsListsItemsForPartsListsAsOrderList(IEnumerable<PartsList> partsListIds, bool resolveDeviceGroups)
        {
            // Only the ids are sent. Every list must already carry an Id, because Nullable.Value
            // throws InvalidOperationException when it has none. For example, two saved lists with
            // ids 5 and 9 become one call with [5, 9].
            var orderListItemDtos = _partsListServiceAccess.GetPartsListsItemsForPartsListsAsOrderList(partsListIds.Select(l => l.Id.Value).ToList(), resolveDeviceGroups);

            // Devices can only be looked up after the item DTOs have arrived, because the lookup
            // works from them. This order-list variant uses DevicesByOrderListItems.
            var devices = _cacheAndLazyLoadDevices.DevicesByOrderListItems(orderListItemDtos);

            // Each item DTO is combined with its device from the lookup result to build the
            // PartsListItem entities.
            return orderListItemDtos.MapToPartsListItem(devices);
        }

        public IEnumerable<PartsListItem> GetPartsListsItemsForPartsLists(IEnumerable<PartsList> partsLists, bool resolveDeviceGroups)
        {
            var partsListItemDtos = _partsListServiceAccess.GetPartsListsItemsForPartsLists(partsLists.Select(l => l.Id.Value).ToList(), resolveDeviceGroups);

            // This variant uses DevicesByPartsListItems, matching the parts-list item DTOs
            // returned by the preceding call.
            var devices = _cacheAndLazyLoadDevices.DevicesByPartsListItems(partsListItemDtos);

            return partsListItemDtos.MapToPartsListItem(devices);
        }

        public IEnumerable<PartsListItem> ValidatePartsListWithDeviceListAsOrderList(int partsListsId, int deviceListId)
        {
            var orderListItemDtos = _partsListServiceAccess.ValidatePartsListWithDeviceListAsOrderList(partsListsId, deviceListId);

            // The sequence is the same as in the order-list getter: validate remotely, resolve
            // devices from the result, then map.
            var devices = _cacheAndLazyLoadDevices.DevicesByOrderListItems(orderListItemDtos);

            return orderListItemDtos.MapToPartsListItem(devices);
        }

        public IEnumerable<PartsListItem> ValidatePartsListWithDeviceListAsPartsList(int partsListsId, int deviceListId)
        {
            var orderListItemDtos = _partsListServiceAccess.ValidatePartsListWithDeviceListAsPartsList(partsListsId, deviceListId);

            // This validation result is resolved through the parts-list device lookup, not the
            // order-list one.
            var devices = _cacheAndLazyLoadDevices.DevicesByPartsListItems(orderListItemDtos);

            return orderListItemDtos.MapToPartsListItem(devices);
        }

        public int CreatePartsListReportAsPdf(string dataLanguage, string guiLanguage, int nodeId)
        {
            // The inputs are plain values, so the report DTO is built directly rather than mapped.
            var pdfReportInfo = new PartsListReportInformationDto { DataLanguage = dataLanguage, GuiLanguage = guiLanguage, NodeId = nodeId };
            return _partsListServiceAccess.CreatePartsListReportAsPdf(pdfReportInfo);
        }

        public PartsList GetPartsListById(int partsListId)
        {
            var partsListDto = _partsListServiceAccess.GetPartsListById(partsListId);

            return Mapper.Map<PartsListDto, PartsList>(partsListDto);
        }

        public byte[] DownloadPartsListImportTemplate(PartsListTemplateInformation partsListTemplateInformation)
        {
            var partsListTemplateInformationDto = Mapper.Map<PartsListTemplateInformation, PartsListTemplateInformationDto>(partsListTemplateInformation);
            // The template bytes are returned exactly as the service access delivers them.
            return _partsListServiceAccess.DownloadPartsListImportTemplate(partsListTemplateInformationDto);
        }

        public Task<PartsList> GetPartsListByIdAsync(int partsListId, CancellationToken cancellationToken)
        {
            // The token is only checked before the task starts. Once GetPartsListById is running,
            // cancelling does not stop the remote call.
            return Task.Run(() => GetPartsListById(partsListId), cancellationToken);
        }
    }
}
