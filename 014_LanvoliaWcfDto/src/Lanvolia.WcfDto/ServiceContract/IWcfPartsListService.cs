/*
 * Declares the WCF contract for parts lists: fetch, save and batch-delete them, start import, PDF
 * report and reanalysis work, export them, and validate their items against a node or a device
 * list. Item queries and validations come in pairs, where the AsOrderList variant returns
 * order-list DTOs instead of parts-list DTOs.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Faults;

namespace Lanvolia.WcfDto.ServiceContract
{
    [StandardFaults]
    [ServiceContract]
    public interface IWcfPartsListService : IContract
    {
        [OperationContract]
        void DeletePartsList(IList<PartsListDto> dtos);

        [OperationContract]
        IList<PartsListDto> GetPartsListsForNode(int nodeId);

        [OperationContract]
        PartsListDto GetPartsListsById(int partsListId);

        /// <summary>
        /// The file content is not part of this call; the Guid upload identifier refers to it,
        /// together with the file name and target node id.
        /// </summary>
        [OperationContract]
        void CreateImportPartsListJob(string fileName, int nodeId, Guid uploadIdentifier);

        [OperationContract]
        PartsListExcelTemplateDto ExportPartsList(PartsListExportInformationDto partsListExportInformation);

        /// <summary>
        /// CreatePartsListReportAsPdf and ReanalyzeAndValidatePartsListJob return only an int, not
        /// the produced data.
        /// </summary>
        [OperationContract]
        int CreatePartsListReportAsPdf(PartsListReportInformationDto partsListReportInformation);

        [OperationContract]
        int ReanalyzeAndValidatePartsListJob(IList<int> partsListIds);

        [OperationContract]
        PartsListDto SavePartsList(PartsListDto partsList);

        /// <summary>
        /// The three Validate operations share the expandDeviceGroups flag. This one checks a
        /// caller-supplied list of ValidationItemDto, passed under the name deviceIds, against a
        /// node.
        /// </summary>
        [OperationContract]
        IList<PartsListValidationItemDto> ValidateDevicesWithNode(IList<ValidationItemDto> deviceIds, int nodeId, bool expandDeviceGroups);

        [OperationContract]
        IList<PartsListValidationItemDto> ValidatePartsListWithDeviceList(int partsListId, int validateWithDeviceListId, bool expandDeviceGroups);

        [OperationContract]
        IList<PartsListValidationItemDto> ValidatePartsListWithNode(int partsListId, int nodeId, bool expandDeviceGroups);

        /// <summary>
        /// Both item queries over several parts lists declare
        /// QueryReturnsTooManyPartsListItemsFault. Callers must be ready to catch that typed fault
        /// instead of receiving a list.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(QueryReturnsTooManyPartsListItemsFault))]
        IList<PartsListItemDto> GetPartsListsItemsForPartsLists(IList<int> partsListIds, bool expandDeviceGroups);

        [OperationContract]
        [FaultContract(typeof(QueryReturnsTooManyPartsListItemsFault))]
        IList<OrderListItemDto> GetPartsListsItemsForPartsListsAsOrderList(IList<int> partsListIds, bool expandDeviceGroups);

        [OperationContract]
        IList<OrderListValidationItemDto> ValidatePartsListWithDeviceListAsOrderList(int partsListId, int validateWithDeviceListId, bool expandDeviceGroups);

        [OperationContract]
        IList<OrderListValidationItemDto> ValidatePartsListWithNodeAsOrderList(int partsListId, int nodeId, bool expandDeviceGroups);

        [OperationContract]
        byte[] DownloadPartsListImportTemplate(PartsListTemplateInformationDto partsListTemplateInformation);
    }
}
