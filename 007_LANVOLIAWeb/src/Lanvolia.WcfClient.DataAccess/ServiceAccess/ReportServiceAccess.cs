/*
 * Starts report jobs by forwarding each request to the injected WCF report service and returning
 * the int it gives back. The methods differ only in their filters: manufacturer ids, an optional
 * or required date range, an OEM id, the onlyBeneathNodeId node id, and a few flags and language
 * strings.
 */
using System;
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class ReportServiceAccess : IReportServiceAccess
    {
        private readonly IWcfReportService _reportService;

        public ReportServiceAccess(IWcfReportService reportService)
        {
            _reportService = reportService;
        }

        /// <summary>
        /// A null from or to is passed through as null; the service decides whether that means an
        /// open range.
        /// </summary>
        public int CreatePartsListAreaUsedDevicesReportJob(IList<int> manufacturerIds, DateTime? from, DateTime? to, int onlyBeneathNodeId)
        {
            return _reportService.CreatePartsListAreaUsedDevicesReportJob(manufacturerIds, from, to, onlyBeneathNodeId);
        }

        public int CreateMflAreaMflApprovalHistoryReportJob(IList<int> manufacturerIds, DateTime? from, DateTime? to, int onlyBeneathNodeId)
        {
            return _reportService.CreateMflAreaMflApprovalHistoryReportJob(manufacturerIds, from, to, onlyBeneathNodeId);
        }

        public int CreateMissingLinksOrApprovalsNoChapterLinkReportJob(List<int> manufacturerIds, int onlyBeneathNodeId)
        {
            return _reportService.CreateMissingLinksOrApprovalsNoChapterLinkReportJob(manufacturerIds, onlyBeneathNodeId);
        }

        public int CreateMissingLinksOrApprovalsNoProjectOrMflApprovalReportJob(List<int> manufacturerIds, int onlyBeneathNodeId)
        {
            return _reportService.CreateMissingLinksOrApprovalsNoProjectOrMflApprovalReportJob(manufacturerIds, onlyBeneathNodeId);
        }

        /// <summary>
        /// Duplicate-device reports take a nullable OEM id instead of a node id, plus a flag for
        /// empty article numbers that is passed as given.
        /// </summary>
        public int CreateDevicesDuplicateDevicesReportJob(List<int> manufacturerIds, int? oemId, bool ignoreEmptyArticleNumbers)
        {
            return _reportService.CreateDevicesDuplicateDevicesReportJob(manufacturerIds, oemId, ignoreEmptyArticleNumbers);
        }

        /// <summary>
        /// Unlike most methods here, both dates and the OEM id are non-nullable, so callers must
        /// always supply a full range and an OEM id.
        /// </summary>
        public int CreateMflAreaLockedDevicesReportJob(List<int> manufacturerIds, DateTime dateFrom, DateTime dateTo, int oemId)
        {
            return _reportService.CreateMflAreaLockedDevicesReportJob(manufacturerIds, dateFrom, dateTo, oemId);
        }

        public int CreateDevicesMflAndSpecialApprovalsReportJob(List<int> manufacturerIds, DateTime @from, DateTime to, int onlyBeneathNodeId)
        {
            return _reportService.CreateDevicesMflAndSpecialApprovalsReportJob(manufacturerIds, @from, to, onlyBeneathNodeId);
        }

        public int CreateDevicesNumberOfApprovalsReportJob(List<int> manufacturerIds, int onlyBeneathNodeId)
        {
            return _reportService.CreateDevicesNumberOfApprovalsReportJob(manufacturerIds, onlyBeneathNodeId);
        }

        public int CreateTaskStatisticsRequestForNewDeviceReportJob(List<int> manufacturerIds, DateTime? from, DateTime? to, int onlyBeneathNodeId)
        {
            return _reportService.CreateTaskStatisticsRequestForNewDeviceReportJob(manufacturerIds, from, to, onlyBeneathNodeId);
        }

        public int CreateDevicesMissingDocumentsReportJob(List<int> manufacturerIds, int? oemId, bool ignoreLockedOrErroneousDevices)
        {
            return _reportService.CreateDevicesMissingDocumentsReportJob(manufacturerIds, oemId, ignoreLockedOrErroneousDevices);
        }

        /// <summary>
        /// The parameter order differs from the other date-range methods: the node id comes first,
        /// then from and to.
        /// </summary>
        public int CreatePartsListAreaNumberOfPartsListsReportJob(int onlyBeneathNodeId, DateTime? from, DateTime? to)
        {
            return _reportService.CreatePartsListAreaNumberOfPartsListsReportJob(onlyBeneathNodeId, from, to);
        }

        public int CreatePartsListAreaPartsListItemsReportJob(bool exportAsOrderListItems, int onlyBeneathNodeId, DateTime? from, DateTime? to, bool expandDeviceGroups, string guiLanguage, string dataLanguage, bool hasLargeDataAmount)
        {
            // All eight arguments go through in the same order, including both language strings
            // and the large-data flag. Swapping the two strings or any of the bools would compile
            // without error.
            return _reportService.CreatePartsListAreaPartsListItemsReportJob(exportAsOrderListItems, onlyBeneathNodeId, from, to, expandDeviceGroups, guiLanguage, dataLanguage, hasLargeDataAmount);
        }
    }
}
