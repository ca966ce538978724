/*
 * Defines the contract for parts lists that belong to a node: load, import, save, delete, export
 * and report, plus item queries and checks against a device list. Collections go in as PartsList
 * objects or plain int ids. One lookup also has an awaitable, cancellable form.
 */
namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Lanvolia.WcfClient.Common.Entities.PartsLists;

    public interface IPartsListService
    {
        List<PartsList> LoadPartsLists(int nodeId);

        void ImportPartsList(string fileName, int nodeId, Guid uploadIdentifier);

        void DeletePartsLists(IEnumerable<PartsList> partsLists);

        /// <summary>
        /// Takes plain ids rather than PartsList objects, unlike DeletePartsLists, and reports back
        /// a single int.
        /// </summary>
        int ReanalyzeAndValidateMultiplePartsLists(IEnumerable<int> partslistIds);

        PartsList SavePartsList(PartsList partsList);

        PartsListExcelTemplate ExportPartslist(PartsListExportInformation exportInformation);

        /// <summary>
        /// Despite its name, partsListIds takes PartsList objects, the same input as
        /// GetPartsListsItemsForPartsLists. Both methods take the resolveDeviceGroups flag.
        /// </summary>
        IEnumerable<PartsListItem> GetPartsListsItemsForPartsListsAsOrderList(IEnumerable<PartsList> partsListIds, bool resolveDeviceGroups);

        IEnumerable<PartsListItem> GetPartsListsItemsForPartsLists(IEnumerable<PartsList> partsLists, bool resolveDeviceGroups);

        IEnumerable<PartsListItem> ValidatePartsListWithDeviceListAsPartsList(int partsListsId, int deviceListId);

        IEnumerable<PartsListItem> ValidatePartsListWithDeviceListAsOrderList(int partsListsId, int deviceListId);

        /// <summary>
        /// Returns an int rather than PDF content, so the document itself is not handed back by
        /// this call.
        /// </summary>
        int CreatePartsListReportAsPdf(string dataLanguage, string guiLanguage, int nodeId);

        PartsList GetPartsListById(int partsListId);

        /// <summary>
        /// Returns raw bytes, whereas ExportPartslist returns a PartsListExcelTemplate object.
        /// </summary>
        byte[] DownloadPartsListImportTemplate(PartsListTemplateInformation partsListTemplateInformation);

        /// <summary>
        /// Awaitable form of GetPartsListById that also takes a CancellationToken.
        /// </summary>
        Task<PartsList> GetPartsListByIdAsync(int partsListId, CancellationToken cancellationToken);
    }
}
