// Stand-in of the Lanvolia server: IWcfReportService over the in-memory Store; calls belong to the Session's user.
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
    public class WcfReportService : IWcfReportService
    {
        public int CreatePartsListAreaUsedDevicesReportJob(IList<int> manufacturerIds, DateTime? from, DateTime? to, int onlyBeneathNodeId)
        {
            var parameters = new UsedDevicesReportJobParametersDto { ManufacturerIds = manufacturerIds, From = from, To = to, OnlyBeneathNodeId = onlyBeneathNodeId, IncludeChilds = true };
            var content = new UsedDevicesReportLargeJobDataContentDto { PartsListItems = ItemsBeneath(onlyBeneathNodeId, from, to).Where(i => Of(manufacturerIds, i.ConsolidatedManufacturerId)).ToList() };
            return Run(JobTypeEnum.UsedDevicesReport, parameters, content, token => new UsedDevicesReportJobResultDto { LargeJobData = token });
        }

        public int CreateDevicesDuplicateDevicesReportJob(List<int> manufacturerIds, int? oemId, bool ignoreEmptyArticleNumbers)
        {
            var parameters = new DuplicateDevicesReportJobParametersDto { ManufacturerIds = manufacturerIds, OemId = oemId, IgnoreEmptyArticleNumbers = ignoreEmptyArticleNumbers };
            var duplicates = Store.All<DeviceDto>()
                .Where(d => Of(manufacturerIds, d.ManufacturerId) && !(ignoreEmptyArticleNumbers && string.IsNullOrWhiteSpace(d.ArticleNumber)))
                .GroupBy(d => new { d.ManufacturerId, ArticleNumber = (d.ArticleNumber ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant() })
                .Where(g => g.Count() > 1)
                .SelectMany(g => g)
                .Select(d => new ComposedDeviceDto { Device = d });
            var content = new DuplicateDevicesReportLargeJobDataContentDto { ComposedDevices = duplicates.ToList() };
            return Run(JobTypeEnum.DuplicateDevicesReport, parameters, content, token => new DuplicateDevicesReportJobResultDto { LargeJobData = token });
        }

        public int CreateMflAreaLockedDevicesReportJob(List<int> manufacturerIds, DateTime from, DateTime to, int onlyBeneathNodeId)
        {
            var parameters = new LockedDevicesReportJobParametersDto { ManufacturerIds = manufacturerIds, From = from, To = to, OnlyBeneathNodeId = onlyBeneathNodeId };
            var devices = ApprovedBeneath(onlyBeneathNodeId, manufacturerIds).Where(d => d.DeviceStatus == DeviceStatusEnum.Locked && d.DateUpdated >= from && d.DateUpdated <= to);
            var content = new LockedDevicesReportLargeJobDataContentDto { ComposedDevices = devices.Select(WcfDeviceService.Composed).ToList() };
            return Run(JobTypeEnum.LockedDevicesReport, parameters, content, token => new LockedDevicesReportJobResultDto { LargeJobData = token });
        }

        public int CreateDevicesMflAndSpecialApprovalsReportJob(List<int> manufacturerIds, DateTime from, DateTime to, int onlyBeneathNodeId)
        {
            var parameters = new MflAndSpecialApprovalsReportJobParametersDto { ManufacturerIds = manufacturerIds, From = from, To = to, OnlyBeneathNodeId = onlyBeneathNodeId };
            var nodeIds = Beneath(onlyBeneathNodeId);
            var approvals = Store.All<UniversalApprovalDto>().Where(u => u.ApprovedInNodeId != null && nodeIds.Contains(u.ApprovedInNodeId.Value) && Of(manufacturerIds, u.ManufacturerId)).ToList();
            var content = new MflAndSpecialApprovalsReportLargeJobDataContentDto
            {
                ApprovedDevicesAnalyzerInformation = new ApprovedDevicesAnalyzerInformationDto
                {
                    Devices = ApprovedBeneath(onlyBeneathNodeId, manufacturerIds).Select(WcfDeviceService.Composed).ToList(),
                    UniversalApprovals = approvals,
                    NodesForUniversalApprovals = approvals.Select(u => Store.Get<NodeDto>(u.ApprovedInNodeId)).Where(n => n != null).Distinct().ToList(),
                },
            };
            return Run(JobTypeEnum.MflAndSpecialApprovalsReport, parameters, content, token => new MflAndSpecialApprovalsReportJobResultDto { LargeJobData = token });
        }

        public int CreateDevicesNumberOfApprovalsReportJob(List<int> manufacturerIds, int onlyBeneathNodeId)
        {
            var parameters = new NumberOfApprovalsReportJobParametersDto { ManufacturerIds = manufacturerIds, OnlyBeneathNodeId = onlyBeneathNodeId };
            var nodeIds = Beneath(onlyBeneathNodeId);
            var rows = ApprovedBeneath(onlyBeneathNodeId, manufacturerIds).Select(d => new ApprovedDeviceWithNodeDeviceLinksInformationDto
            {
                ComposedDevice = WcfDeviceService.Composed(d),
                ApprovedNodeDeviceLinkInformationEntries = Store.Where<NodeDeviceLinkDto>(("DeviceId", d.Id)).Where(l => nodeIds.Contains(l.NodeId)).GroupBy(l => l.LinkType)
                    .Select(g => new ApprovedDeviceLinkTypeInformationDto { NodeDeviceLinkType = g.Key, NumberOfApprovedNodeDeviceLinks = g.Count() }).ToList(),
            });
            var content = new NumberOfApprovalsReportLargeJobDataContentDto { ApprovedDevicesWithNodeDeviceLinksInformation = rows.ToList() };
            return Run(JobTypeEnum.NumberOfApprovalsReport, parameters, content, token => new NumberOfApprovalsReportJobResultDto { LargeJobData = token });
        }

        public int CreateMflAreaMflApprovalHistoryReportJob(IList<int> manufacturerIds, DateTime? from, DateTime? to, int onlyBeneathNodeId)
        {
            var parameters = new MflApprovalHistoryReportJobParametersDto { ManufacturerIds = manufacturerIds, From = from, To = to, OnlyBeneathNodeId = onlyBeneathNodeId };
            var rows = Beneath(onlyBeneathNodeId).Select(id => Store.Get<NodeDto>(id)).Where(n => n.NodeType == NodeTypeEnum.Mfl).Select(n =>
            {
                NodeHistoryActionsDto history = new WcfNodeService().GetAllHistoryActionsForNode(n.Id.Value);
                history.NodeDeviceLinkHistoryActions = history.NodeDeviceLinkHistoryActions
                    .Where(h => (from == null || h.ChangeLogDateUpdated >= from) && (to == null || h.ChangeLogDateUpdated <= to) && Of(manufacturerIds, h.ComposedDevice?.Device.ManufacturerId)).ToList();
                return new NodeDeviceLinkHistoryActionEntryForNodeDto { Node = n, NodeHistoryActions = history };
            });
            var content = new MflApprovalHistoryReportLargeJobDataContentDto { NodeDeviceLinkHistoryActionsForNodes = rows.ToList() };
            return Run(JobTypeEnum.MflApprovalHistoryReport, parameters, content, token => new MflApprovalHistoryReportJobResultDto { LargeJobData = token });
        }

        public int CreateMissingLinksOrApprovalsNoChapterLinkReportJob(List<int> manufacturerIds, int onlyBeneathNodeId)
        {
            var parameters = new NoChapterLinkReportJobParametersDto { ManufacturerIds = manufacturerIds, OnlyBeneathNodeId = onlyBeneathNodeId };
            var nodeIds = Beneath(onlyBeneathNodeId);
            var devices = ApprovedBeneath(onlyBeneathNodeId, manufacturerIds).Where(d => !Store.Where<NodeDeviceLinkDto>(("DeviceId", d.Id)).Any(l => l.LinkType == NodeDeviceLinkTypeEnum.ChapterLink && nodeIds.Contains(l.NodeId)));
            var content = new NoChapterLinkReportLargeJobDataContentDto { ComposedDevices = devices.Select(WcfDeviceService.Composed).ToList() };
            return Run(JobTypeEnum.NoChapterLinkReport, parameters, content, token => new NoChapterLinkReportJobResultDto { LargeJobData = token });
        }

        public int CreateMissingLinksOrApprovalsNoProjectOrMflApprovalReportJob(List<int> manufacturerIds, int onlyBeneathNodeId)
        {
            var parameters = new NoProjectOrMflApprovalReportJobParametersDto { ManufacturerIds = manufacturerIds, OnlyBeneathNodeId = onlyBeneathNodeId };
            var nodeIds = Beneath(onlyBeneathNodeId);
            var used = ItemsBeneath(onlyBeneathNodeId, null, null).Where(i => i.DeviceId != null).Select(i => i.DeviceId.Value).Distinct();
            var devices = used.Select(id => Store.Get<DeviceDto>(id)).Where(d => d != null && Of(manufacturerIds, d.ManufacturerId) && !Store.Where<NodeDeviceLinkDto>(("DeviceId", d.Id)).Any(l => nodeIds.Contains(l.NodeId)));
            var content = new NoProjectOrMflApprovalReportLargeJobDataContentDto { ComposedDevices = devices.Select(WcfDeviceService.Composed).ToList() };
            return Run(JobTypeEnum.NoProjectOrMflApprovalReport, parameters, content, token => new NoProjectOrMflApprovalReportJobResultDto { LargeJobData = token });
        }

        public int CreateTaskStatisticsRequestForNewDeviceReportJob(List<int> manufacturerIds, DateTime? from, DateTime? to, int onlyBeneathNodeId)
        {
            var parameters = new RequestForNewDeviceReportJobParametersDto { ManufacturerIds = manufacturerIds, From = from, To = to, OnlyBeneathNodeId = onlyBeneathNodeId };
            var nodeIds = Beneath(onlyBeneathNodeId);
            var tasks = Store.All<RequestDeviceTaskDto>().Where(t => nodeIds.Contains(t.RequestedNodeId) && (from == null || t.DateCreated >= from) && (to == null || t.DateCreated <= to) && Of(manufacturerIds, Store.Get<DeviceDto>(t.DeviceId)?.ManufacturerId)).ToList();
            var content = new RequestForNewDeviceReportLargeJobDataContentDto
            {
                RequestDeviceTaskSummary = new RequestDeviceTaskSummaryDto
                {
                    NumberOfAllTasks = tasks.Count, NumberOfCanceledTasks = tasks.Count(t => t.TaskStatus == TaskStatusEnum.Canceled), NumberOfDoneTasks = tasks.Count(t => t.TaskStatus == TaskStatusEnum.Done),
                    NumberOfInProcessRecipientTasks = tasks.Count(t => t.TaskStatus == TaskStatusEnum.InProcessRecipient), NumberOfInProcessSenderTasks = tasks.Count(t => t.TaskStatus == TaskStatusEnum.InProcessSender),
                    NumberOfRejectedTasks = tasks.Count(t => t.TaskStatus == TaskStatusEnum.Rejected),
                },
            };
            return Run(JobTypeEnum.RequestForNewDeviceReport, parameters, content, token => new RequestForNewDeviceReportJobResultDto { LargeJobData = token });
        }

        public int CreateDevicesMissingDocumentsReportJob(IList<int> manufacturerIds, int? oemId, bool ignoreLockedOrErroneousDevices)
        {
            var parameters = new MissingDocumentsReportJobParametersDto { ManufacturerIds = manufacturerIds, OemId = oemId, IgnoreLockedOrErroneousDevices = ignoreLockedOrErroneousDevices };
            var devices = (oemId == null ? Store.All<DeviceDto>() : ApprovedBeneath(oemId.Value, manufacturerIds)).Where(d => Of(manufacturerIds, d.ManufacturerId))
                .Where(d => !ignoreLockedOrErroneousDevices || (d.DeviceStatus != DeviceStatusEnum.Locked && d.DeviceStatus != DeviceStatusEnum.Erroneous));
            var rows = devices.Select(d => new { Device = d, Links = Store.Where<DeviceDocumentLinkDto>(("DeviceId", d.Id)) })
                .Select(x => new DeviceWithNeglectedDocumentInformationDto
                {
                    ComposedDevice = WcfDeviceService.Composed(x.Device),
                    NumberOfExistingDeviceDocumentLinks = x.Links.Count(l => Store.Get<DeviceDocumentDto>(l.DeviceDocumentId) != null),
                    NumberOfNeglectedDeviceDocumentLinks = x.Links.Count(l => Store.Get<DeviceDocumentDto>(l.DeviceDocumentId) == null),
                })
                .Where(r => r.NumberOfExistingDeviceDocumentLinks == 0 || r.NumberOfNeglectedDeviceDocumentLinks > 0);
            var content = new MissingDocumentsReportLargeJobDataContentDto { ApprovedDevicesAnalyzerInformation = rows.ToList() };
            return Run(JobTypeEnum.MissingDocumentsReport, parameters, content, token => new MissingDocumentsReportJobResultDto { LargeJobData = token });
        }

        public int CreatePartsListAreaNumberOfPartsListsReportJob(int onlyBeneathNodeId, DateTime? from, DateTime? to)
        {
            var parameters = new NumberOfPartsListsReportJobParametersDto { OnlyBeneathNodeId = onlyBeneathNodeId, From = from, To = to };
            var rows = Beneath(onlyBeneathNodeId).Select(id => new { Node = Store.Get<NodeDto>(id), Lists = Store.Where<PartsListDto>(("NodeId", id)).Where(p => (from == null || p.DateUpdated >= from) && (to == null || p.DateUpdated <= to)).ToList() })
                .Where(x => x.Lists.Any())
                .Select(x => new PartsListStatisticsPerNodeInformationDto { Node = x.Node, NumberOfValidPartsLists = x.Lists.Count(p => p.IsValid == true), NumberOfInvalidPartsLists = x.Lists.Count(p => p.IsValid != true) });
            var content = new NumberOfPartsListsReportLargeJobDataContentDto { PartsListStatisticsPerNodeInformations = rows.ToList() };
            return Run(JobTypeEnum.NumberOfPartsListsReport, parameters, content, token => new NumberOfPartsListsReportJobResultDto { LargeJobData = token });
        }

        internal static int Run(JobTypeEnum type, JobParametersDto parameters, LargeJobDataContentDto content, Func<LargeJobDataDto, JobResultDto> result)
        {
            var token = new LargeJobDataDto { LargeJobDataToken = Guid.NewGuid() };
            var job = Store.Save(new JobDto
            {
                JobType = type, JobStatus = JobStatusEnum.Completed, DateCreated = DateTime.Now, StartedAt = DateTime.Now, FinishedAt = DateTime.Now,
                UserIdCreated = Session.Current.User.Id, UserNameCreated = Session.Current.User.UserName, CompletedWithIssue = false,
                ParameterText = string.Join(", ", parameters.GetType().GetProperties().Select(p => p.Name + "=" + Text(p.GetValue(parameters)))),
                AllowedJobFunctions = new List<AllowedJobFunctionEnum> { AllowedJobFunctionEnum.IsReadingDetailsAllowed },
            });
            WcfJobService.Details[job.Id] = new JobDetailsDto { Job = job, Parameters = parameters, Result = result(token) };
            WcfJobService.Contents[token.LargeJobDataToken] = content;
            return job.Id;
        }

        private static IEnumerable<PartsListItemDto> ItemsBeneath(int nodeId, DateTime? from, DateTime? to)
        {
            var nodeIds = new[] { nodeId }.Concat(WcfNodeService.Descendants(nodeId).Select(n => n.Id.Value)).ToList();
            var lists = Store.All<PartsListDto>().Where(p => nodeIds.Contains(p.NodeId) && (from == null || p.DateUpdated >= from) && (to == null || p.DateUpdated <= to)).Select(p => p.Id).ToList();
            return Store.All<PartsListItemDto>().Where(i => lists.Contains(i.PartsListId));
        }

        private static bool Of(IEnumerable<int> manufacturerIds, int? manufacturerId) => manufacturerIds == null || !manufacturerIds.Any() || manufacturerId != null && manufacturerIds.Contains(manufacturerId.Value);

        private static string Text(object value) => value is System.Collections.IEnumerable list && !(value is string) ? string.Join("/", list.Cast<object>()) : Convert.ToString(value);

        public int CreatePartsListAreaPartsListItemsReportJob(bool exportAsOrderListItems, int onlyBeneathNodeId, DateTime? from, DateTime? to, bool expandDeviceGroups, string guiLanguage, string dataLanguage, bool forceExport)
        {
            var parameters = new PartsListItemsReportJobParametersDto { ExportAsOrderListItems = exportAsOrderListItems, OnlyBeneathNodeId = onlyBeneathNodeId, From = from, To = to, ExpandDeviceGroups = expandDeviceGroups, GuiLanguage = guiLanguage, DataLanguage = dataLanguage };
            var partsListService = new WcfPartsListService();
            var nodes = Beneath(onlyBeneathNodeId).Select(id => new { Node = Store.Get<NodeDto>(id), Lists = Store.Where<PartsListDto>(("NodeId", id)).Where(p => (from == null || p.DateUpdated >= from) && (to == null || p.DateUpdated <= to)).ToList() })
                .Where(x => x.Lists.Any()).ToList();
            var content = new PartsListItemsReportLargeJobDataContentDto
            {
                NodesWithPartsListsAndPartsListItems = exportAsOrderListItems ? null : nodes.Select(x => new NodeWithPartsListsAndPartsListItemsDto
                {
                    Node = x.Node, EquipmentName = x.Node.EquipmentNumber,
                    PartsListsWithPartsListItems = x.Lists.Select(p => new PartsListWithPartsListItemsDto { PartsList = p, PartsListItems = partsListService.GetPartsListsItemsForPartsLists(new[] { p.Id.Value }, expandDeviceGroups).Select(i => new PartsListItemWithDefaultDevicePropertiesDto { PartsListItem = i }).ToList() }).ToList(),
                }).ToList(),
                NodesWithPartsListsAndOrderListItems = !exportAsOrderListItems ? null : nodes.Select(x => new NodeWithPartsListsAndOrderListItemsDto
                {
                    Node = x.Node, EquipmentName = x.Node.EquipmentNumber,
                    PartsListsWithOrderListItems = x.Lists.Select(p => new PartsListWithOrderListItemsDto { PartsList = p, OrderListItems = partsListService.GetPartsListsItemsForPartsListsAsOrderList(new[] { p.Id.Value }, expandDeviceGroups).Select(i => new OrderListItemWithDefaultDevicePropertiesDto { OrderListItem = i }).ToList() }).ToList(),
                }).ToList(),
            };
            return Run(JobTypeEnum.PartsListItemsReport, parameters, content, token => new PartsListItemsReportJobResultDto { LargeJobData = token });
        }

        private static List<int> Beneath(int nodeId) => new[] { nodeId }.Concat(WcfNodeService.Descendants(nodeId).Select(n => n.Id.Value)).ToList();

        /// <summary>The devices (of the manufacturers asked for) approved at a node beneath the given one.</summary>

        private static IEnumerable<DeviceDto> ApprovedBeneath(int nodeId, IEnumerable<int> manufacturerIds)
        {
            var nodeIds = Beneath(nodeId);
            return Store.All<NodeDeviceLinkDto>().Where(l => nodeIds.Contains(l.NodeId)).Select(l => Store.Get<DeviceDto>(l.DeviceId)).Where(d => d != null && Of(manufacturerIds, d.ManufacturerId)).Distinct().ToList();
        }
    }
}
