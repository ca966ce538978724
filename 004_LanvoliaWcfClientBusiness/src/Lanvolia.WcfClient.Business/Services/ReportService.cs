/*
 * Starts report jobs by forwarding each request to the method of the same name on the injected
 * report service access, then returning its integer result unchanged. Filters pass through as
 * given: manufacturer id lists, date ranges, a node limit, an OEM id and flags. There are two
 * exceptions. Two methods replace missing dates with the DateTime extremes, and one reorders its
 * arguments to match the access signature. No state beyond the access object is kept, so the calls
 * do not depend on each other.
 */
using System;
using System.Collections.Generic;

using Autofac;
using AutoMapper;

using Lanvolia.WcfClient.Business.Caching;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfClient.Business.Services
{
    /// <summary>
    /// Service to handle the data access for report calls.
    /// </summary>
    public class ReportService : ServiceBase, IReportService
    {
        /// <summary>
        /// The only field. It is set once in the constructor and shared by every report method.
        /// </summary>
        private readonly IReportServiceAccess _reportServiceAccess;

        public ReportService(IApplicationContextProvider applicationContextProvider, IReportServiceAccess reportServiceAccess, ICacheAndLazyLoadDevices cacheAndLazyLoadDevices)
        {
            _reportServiceAccess = reportServiceAccess;
        }

        public int CreatePartsListAreaUsedDevicesReportJob(IList<int> manufacturerIds, DateTime? from, DateTime? to, int onlyBeneathNodeId)
        {
            // Both dates may be null and are passed on as null. This differs from the locked
            // devices and special approvals reports, which swap in fixed bounds.
            return _reportServiceAccess.CreatePartsListAreaUsedDevicesReportJob(manufacturerIds, from, to, onlyBeneathNodeId);
        }

        public int CreateDevicesDuplicateDevicesReportJob(List<int> manufacturerIds, int? nodeId, bool ignoreEmptyArticleNumbers)
        {
            // nodeId is nullable here, unlike the other node filters. It is forwarded as is,
            // together with ignoreEmptyArticleNumbers.
            return _reportServiceAccess.CreateDevicesDuplicateDevicesReportJob(manufacturerIds, nodeId, ignoreEmptyArticleNumbers);
        }

        public int CreateMflAreaMflApprovalHistoryReportJob(
            List<int> manufacturerIds, DateTime? from, DateTime? to, int onlyBeneathNodeId)
        {
            return _reportServiceAccess.CreateMflAreaMflApprovalHistoryReportJob(
                manufacturerIds,
                from,
                to,
                onlyBeneathNodeId);
        }

        public int CreateMissingLinksOrApprovalsNoChapterLinkReportJob(List<int> manufacturerIds, int onlyBeneathNodeId)
        {
            return _reportServiceAccess.CreateMissingLinksOrApprovalsNoChapterLinkReportJob(manufacturerIds, onlyBeneathNodeId);
        }

        public int CreateMissingLinksOrApprovalsNoProjectOrMflApprovalReportJob(List<int> manufacturerIds, int onlyBeneathNodeId)
        {
            return _reportServiceAccess.CreateMissingLinksOrApprovalsNoProjectOrMflApprovalReportJob(manufacturerIds, onlyBeneathNodeId);
        }

        public int CreateMflAreaLockedDevicesReportJob(List<int> manufacturerIds, DateTime? dateFrom, DateTime? dateTo, int oemId)
        {
            // A missing bound becomes DateTime.MinValue or DateTime.MaxValue, so the access method
            // always receives non-null dates. With both dates null the range covers every date.
            // With only dateTo set, only the end limits it.
            return _reportServiceAccess.CreateMflAreaLockedDevicesReportJob(manufacturerIds, dateFrom ?? DateTime.MinValue, dateTo ?? DateTime.MaxValue, oemId);
        }

        public int CreateDevicesMflAndSpecialApprovalsReportJob(List<int> manufacturerIds, DateTime? dateFrom, DateTime? dateTo, int onlyBeneathNodeId)
        {
            // Uses the same null handling as the locked devices report: a missing start becomes
            // MinValue and a missing end becomes MaxValue, leaving that side of the range open.
            return _reportServiceAccess.CreateDevicesMflAndSpecialApprovalsReportJob(manufacturerIds, dateFrom ?? DateTime.MinValue, dateTo ?? DateTime.MaxValue, onlyBeneathNodeId);
        }
        public int CreateDevicesNumberOfApprovalsReportJob(List<int> manufacturerIds, int oemId)
        {
            return _reportServiceAccess.CreateDevicesNumberOfApprovalsReportJob(manufacturerIds, oemId);
        }

        public int CreateTaskStatisticsRequestForNewDeviceReportJob(List<int> manufacturerIds, DateTime? from, DateTime? to, int onlyBeneathNodeId)
        {
            return _reportServiceAccess.CreateTaskStatisticsRequestForNewDeviceReportJob(manufacturerIds, from, to, onlyBeneathNodeId);
        }

        public int CreateDevicesMissingDocumentsReportJob(List<int> manufacturerIds, bool ignoreLockedOrErroneousDevices, int onlyBeneathNodeId)
        {
            // The access method takes the node id before the flag, which is the reverse of this
            // method's own signature. Keep this order if either signature changes.
            return _reportServiceAccess.CreateDevicesMissingDocumentsReportJob(manufacturerIds, onlyBeneathNodeId, ignoreLockedOrErroneousDevices);
        }

        public int CreatePartsListAreaNumberOfPartsListsReportJob(int onlyBeneathNodeId, DateTime? from, DateTime? to)
        {
            return _reportServiceAccess.CreatePartsListAreaNumberOfPartsListsReportJob(onlyBeneathNodeId, from, to);
        }

        public int CreatePartsListAreaPartsListItemsReportJob(bool exportAsOrderListItems, int onlyBeneathNodeId, DateTime? from, DateTime? to, bool expandDeviceGroups, string guiLanguage, string dataLanguage, bool hasLargeDataAmount)
        {
            // All eight arguments, including both language strings and hasLargeDataAmount, are
            // forwarded in the same order without any checks.
            return _reportServiceAccess.CreatePartsListAreaPartsListItemsReportJob(exportAsOrderListItems, onlyBeneathNodeId, from, to, expandDeviceGroups, guiLanguage, dataLanguage, hasLargeDataAmount);
        }
    }
}
