/*
 * Declares calls that each start a report and return an int instead of report data. Most take
 * manufacturer ids and scope the report with onlyBeneathNodeId, while two use oemId and one uses
 * oemId alone.
 */
using System;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IReportServiceAccess : IServiceAccess
    {
        /// <summary>
        /// from and to are nullable here, so an open-ended date range is allowed by the signature.
        /// </summary>
        int CreatePartsListAreaUsedDevicesReportJob(IList<int> manufacturerIds, DateTime? from, DateTime? to, int onlyBeneathNodeId);
        int CreateMflAreaMflApprovalHistoryReportJob(IList<int> manufacturerIds, DateTime? from, DateTime? to, int onlyBeneathNodeId);
        int CreateMissingLinksOrApprovalsNoChapterLinkReportJob(List<int> manufacturerIds, int onlyBeneathNodeId);
        int CreateMissingLinksOrApprovalsNoProjectOrMflApprovalReportJob(List<int> manufacturerIds, int onlyBeneathNodeId);
        /// <summary>
        /// oemId is nullable here, and ignoreEmptyArticleNumbers changes which devices count.
        /// </summary>
        int CreateDevicesDuplicateDevicesReportJob(List<int> manufacturerIds, int? oemId, bool ignoreEmptyArticleNumbers);
        /// <summary>
        /// Dates are required here, not nullable, and this report is scoped by oemId rather than by
        /// a node.
        /// </summary>
        int CreateMflAreaLockedDevicesReportJob(List<int> manufacturerIds, DateTime dateFrom, DateTime dateTo, int oemId);
        /// <summary>
        /// Both dates are required here as well.
        /// </summary>
        int CreateDevicesMflAndSpecialApprovalsReportJob(List<int> manufacturerIds, DateTime @from, DateTime to, int onlyBeneathNodeId);
        int CreateDevicesNumberOfApprovalsReportJob(List<int> manufacturerIds, int onlyBeneathNodeId);
        int CreateTaskStatisticsRequestForNewDeviceReportJob(List<int> manufacturerIds, DateTime? from, DateTime? to, int onlyBeneathNodeId);
        int CreateDevicesMissingDocumentsReportJob(List<int> manufacturerIds, int? oemId, bool ignoreLockedOrErroneousDevices);
        /// <summary>
        /// Takes no manufacturer ids and puts the node id first.
        /// </summary>
        int CreatePartsListAreaNumberOfPartsListsReportJob(int onlyBeneathNodeId, DateTime? from, DateTime? to);
        /// <summary>
        /// Carries separate GUI and data language strings plus three flags, and needs every
        /// argument set.
        /// </summary>
        int CreatePartsListAreaPartsListItemsReportJob(bool exportAsOrderListItems, int onlyBeneathNodeId, DateTime? from, DateTime? to, bool expandDeviceGroups,
            string guiLanguage, string dataLanguage, bool hasLargeDataAmount);
    }
}
