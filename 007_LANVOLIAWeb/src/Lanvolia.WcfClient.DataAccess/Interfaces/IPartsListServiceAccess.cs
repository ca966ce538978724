/*
 * Declares the parts-list calls: delete, import, load by node or id, save, validate, export,
 * report and template download. Parts lists are passed as PartsListDto or as int ids.
 */
using System;
using System.Collections.Generic;
using Lanvolia.WcfDto;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IPartsListServiceAccess : IServiceAccess
    {
        void DeletePartsLists(IList<PartsListDto> partsListDtos);
        /// <summary>
        /// The file arrives only as a name and a Guid, with no bytes in the call. The Guid must
        /// match an upload made through some other path before this call.
        /// </summary>
        void ImportPartsList(string fileName, int nodeId, Guid uploadIdentifier);
        IEnumerable<PartsListDto> LoadPartsListByNodeId(int nodeId);
        /// <summary>
        /// Returns a single int for the whole batch of ids, not one result per parts list.
        /// </summary>
        int ReanalyzeAndValidateMultiplePartsListsJob(IEnumerable<int> partslistIds);
        PartsListDto SavePartsList(PartsListDto partsList);
        IList<PartsListValidationItemDto> ValidateDevicesWithNode(IList<ValidationItemDto> validationItems, int nodeId);
        PartsListExcelTemplateDto ExportPartslist(PartsListExportInformationDto dto);
        /// <summary>
        /// resolveDeviceGroups is a caller-chosen flag shared by this method and the next. The two
        /// take the same inputs and differ only in the item DTO they return.
        /// </summary>
        IList<OrderListItemDto> GetPartsListsItemsForPartsListsAsOrderList(IList<int> partsListIds, bool resolveDeviceGroups);
        IList<PartsListItemDto> GetPartsListsItemsForPartsLists(IList<int> partsListsIds, bool resolveDeviceGroups);
        /// <summary>
        /// This method and the next take the same parts list id and device list id. They differ
        /// only in whether the result comes as order-list or parts-list validation items.
        /// </summary>
        IList<OrderListValidationItemDto> ValidatePartsListWithDeviceListAsOrderList(int partsListsId, int deviceListId);
        IList<PartsListValidationItemDto> ValidatePartsListWithDeviceListAsPartsList(int partsListsId, int deviceListId);
        /// <summary>
        /// Returns an int instead of the PDF bytes. Template download below returns bytes directly.
        /// </summary>
        int CreatePartsListReportAsPdf(PartsListReportInformationDto partsListReportInformationDto);
        PartsListDto GetPartsListById(int partsListId);
        byte[] DownloadPartsListImportTemplate(PartsListTemplateInformationDto partsListTemplateInformationDto);
    }
}
