/*
 * Gives the client its job operations by forwarding each call to the job data-access layer and
 * turning the returned DTOs into client entities with the static AutoMapper Mapper. Job lists, job
 * details and status checks pass straight through, with only the mapping added. Large job report
 * data takes a longer path. GetLargeJobDataContentForAsync fetches the DTO, maps it once to find
 * the concrete report type, then hands both the mapped instance and the raw DTO to a matching
 * private Map* method. Those methods fill in device data through the device cache and, for
 * parts-list items, translate property names into the user's GUI language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Lanvolia.Common;
using Lanvolia.WcfClient.Business.Caching;
using Lanvolia.WcfClient.Business.Extensions;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Jobs;
using Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Enums;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Business.Services
{
    /// <summary>
    /// Every mapping goes through the static Mapper, so each DTO-to-entity pair used here must be
    /// registered in the AutoMapper configuration before any method runs.
    /// </summary>
    public class JobService : ServiceBase, IJobService
    {
        /// <summary>
        /// Read only to get the current user's GUI language when translating device property names.
        /// </summary>
        private readonly IApplicationContextProvider _applicationContextProvider;
        /// <summary>
        /// Resolves full device data for the devices referenced by report DTOs, which the Map*
        /// methods attach before the final mapping.
        /// </summary>
        private readonly ICacheAndLazyLoadDevices _cacheAndLazyLoadDevices;
        private readonly IJobServiceAccess _jobServiceAccess;

        public JobService(IApplicationContextProvider applicationContextProvider, ICacheAndLazyLoadDevices cacheAndLazyLoadDevices, IJobServiceAccess jobServiceAccess)
        {
            _applicationContextProvider = applicationContextProvider;
            _cacheAndLazyLoadDevices = cacheAndLazyLoadDevices;
            _jobServiceAccess = jobServiceAccess;
        }

        public List<Job> GetJobsForCurrentUser()
        {
            return Mapper.Map<IList<JobDto>, List<Job>>(_jobServiceAccess.GetJobsForCurrentUser()).ToList();
        }

        public List<Job> GetJobsHistoryForCurrentUser()
        {
            return Mapper.Map<IList<JobDto>, List<Job>>(_jobServiceAccess.GetJobsHistoryForCurrentUser()).ToList();
        }

        /// <summary>
        /// Both bounds are nullable and are passed on unchanged, so the data-access layer decides
        /// what a missing bound means.
        /// </summary>
        public List<Job> GetAllJobsBetween(DateTime? @from, DateTime? to)
        {
            return Mapper.Map<IList<JobDto>, List<Job>>(_jobServiceAccess.GetAllJobsBetween(from,to)).ToList();
        }

        public bool HasFinishedJobsForCurrentUserSince(DateTime since)
        {
            return _jobServiceAccess.HasFinishedJobsForCurrentUserSince(since);
        }

        public bool HasActiveJobsForCurrentUser()
        {
            return _jobServiceAccess.HasActiveJobsForCurrentUser();
        }
                
        public async Task<JobDetails> GetJobDetailsForCurrentUserAsync(int jobId, CancellationToken cancellationToken)
        {
            // The token reaches only the remote call; the mapping runs after the await completes.
            return Mapper.Map<JobDetailsDto, JobDetails>(await _jobServiceAccess.GetJobDetailsForCurrentUserAsync(jobId, cancellationToken));
        }

        public void RequestCancellationFor(int jobId)
        {
            _jobServiceAccess.RequestCancellationFor(jobId);
        }

        public async Task<LargeJobDataContent> GetLargeJobDataContentForAsync(int jobId, Guid largeJobDataToken, CancellationToken cancellationToken)
        {
            // The access call runs on the thread pool. The token only stops the task if it is
            // cancelled before the task starts, and a fetch already under way runs to the end.
            var result = await Task.Run(() => _jobServiceAccess.GetLargeJobDataContentFor(jobId, largeJobDataToken), cancellationToken);
            // This first mapping is needed for its runtime type, which drives the switch below, so
            // the AutoMapper configuration must map each report DTO subtype to the matching entity
            // subtype. Most of the report's detail fields are filled in afterwards by the Map*
            // method for that case.
            var mapToLockedDevicesReportLargeJobDataContent = Mapper.Map<LargeJobDataContentDto, LargeJobDataContent>(result);
            // Each case passes both the partly mapped entity and the raw DTO, because the Map*
            // methods cast the DTO back to its concrete type to reach fields that need device
            // lookups or special conversion.
            switch (mapToLockedDevicesReportLargeJobDataContent)
            {
                case LockedDevicesReportLargeJobDataContent lockedDevicesReportLargeJobDataContent:
                    return await Task.Run(() => MapLockedDevicesReportLargeJobDataContent(lockedDevicesReportLargeJobDataContent, result), cancellationToken);
                case DuplicateDevicesReportLargeJobDataContent duplicateDevicesReportLargeJobDataContent:
                    return await Task.Run(() => MapDuplicateDevicesReportLargeJobDataContent(duplicateDevicesReportLargeJobDataContent, result), cancellationToken);
                case MflAndSpecialApprovalsReportLargeJobDataContent mflAndSpecialApprovalsReportLargeJobDataContent:
                    return await Task.Run(() => MapSpecialApprovalsReportLargeJobDataContent(result, mflAndSpecialApprovalsReportLargeJobDataContent), cancellationToken);
                case NumberOfApprovalsReportLargeJobDataContent numberOfApprovalsReportLargeJobDataContent:
                    return await Task.Run(() => MapNumberOfApprovalsReportLargeJobDataContent(numberOfApprovalsReportLargeJobDataContent, result), cancellationToken);
                case UsedDevicesReportLargeJobDataContent usedDevicesReportLargeJobDataContent:
                    return await Task.Run(() => MapDevicesReportLargeJobDataContent(usedDevicesReportLargeJobDataContent, result), cancellationToken);
                case MflApprovalHistoryReportLargeJobDataContent mflApprovalHistoryReportLargeJobDataContent:
                    return await Task.Run(() => MapMflApprovalHistoryReportLargeJobDataContent(result, mflApprovalHistoryReportLargeJobDataContent), cancellationToken);
                case NoChapterLinkReportLargeJobDataContent noChapterLinkReportLargeJobDataContent:
                    return await Task.Run(() => MapNoChapterLinkReportLargeJobDataContent(noChapterLinkReportLargeJobDataContent, result), cancellationToken);
                case NoProjectOrMflApprovalReportLargeJobDataContent noProjectOrMflApprovalReportLargeJobDataContent:
                    return await Task.Run(() => MapNoProjectOrMflApprovalReportLargeJobDataContent(noProjectOrMflApprovalReportLargeJobDataContent, result), cancellationToken);
                case RequestForNewDeviceReportLargeJobDataContent requestForNewDeviceReportLargeJobDataContent:
                    return await Task.Run(() => MapRequestForNewDeviceReportLargeJobDataContent(requestForNewDeviceReportLargeJobDataContent, result), cancellationToken);
                case MissingDocumentsReportLargeJobDataContent missingDocumentsReportLargeJobDataContent:
                    return await Task.Run(() => MapMissingDocumentsReportLargeJobDataContent(missingDocumentsReportLargeJobDataContent, result), cancellationToken);
                case NumberOfPartsListsReportLargeJobDataContent numberOfPartsListsReportLargeJobDataContent:
                    return await Task.Run(() => MapNumberOfPartsListsReportLargeJobDataContent(numberOfPartsListsReportLargeJobDataContent, result), cancellationToken);
                case PartsListItemsReportLargeJobDataContent partsListItemsReportLargeJobDataContent:
                    return await Task.Run(() => MapPartsListItemsReportLargeJobDataContent(result, partsListItemsReportLargeJobDataContent), cancellationToken);
            }

            // Reached when the mapped content matches none of the twelve cases, including when it
            // is null, since a type pattern never matches null.
            throw new ArgumentOutOfRangeException(nameof(result));
        }

        public Task<bool> IsJobFinishedAsync(int jobId, CancellationToken cancellationToken)
        {
            // The access layer's task is returned directly without awaiting it or mapping its
            // result.
            return _jobServiceAccess.IsJobFinished(jobId, cancellationToken);
        }

        private static LargeJobDataContent MapNumberOfPartsListsReportLargeJobDataContent(NumberOfPartsListsReportLargeJobDataContent numberOfPartsListsReportLargeJobDataContent, LargeJobDataContentDto resultDto)
        {
            // The whole DTO is mapped a second time into a fresh entity, and only
            // PartsListStatisticsPerNodeInformations is copied onto the instance from the first
            // mapping. The cast throws InvalidCastException if the DTO is not of this report type,
            // which the dispatch pairing rules out.
            numberOfPartsListsReportLargeJobDataContent.PartsListStatisticsPerNodeInformations =
                Mapper.Map<NumberOfPartsListsReportLargeJobDataContentDto, NumberOfPartsListsReportLargeJobDataContent>((NumberOfPartsListsReportLargeJobDataContentDto) resultDto).PartsListStatisticsPerNodeInformations;
            return numberOfPartsListsReportLargeJobDataContent;
        }

        private static void AttachComposedDevicesToNodeDeviceLinkHistoryActionEntriesForNode(IEnumerable<NodeDeviceLinkHistoryActionEntryDto> nodeDeviceLinkHistoryActionEntryDto, IEnumerable<ComposedDeviceDto> devices)
        {
            // Each entry's placeholder device is replaced in place by the full device with the
            // same Device.Id. Single throws unless exactly one supplied device matches, so devices
            // must hold one device per id. For example, entries with ids 5, 5 and 7 and devices 5
            // and 7 leave both id-5 entries pointing at the same device object.
            nodeDeviceLinkHistoryActionEntryDto.ForEach(p => p.ComposedDevice = devices.Single(d => d.Device.Id == p.ComposedDevice.Device.Id));
        }
        
        private static IEnumerable<ComposedDeviceWithNodeNameAndType> SplitComposedDeviceToComposedDeviceWithMflName(IEnumerable<ComposedDevice> devices)
        {
            // Produces one row per node-device link. A device with three links gives three rows,
            // each holding only its own link plus that link's node name and path, and a device
            // with no links gives none. AsOrdered keeps the rows in input order despite the
            // parallel mapping, and each row is a freshly mapped object, so rows do not share a
            // NodeDeviceLinks list. NodeType is not set here, unlike in the universal-approval
            // split.
            return devices.AsParallel().AsOrdered().Select(d => d.NodeDeviceLinks.AsParallel().AsOrdered().Select(link =>
            {
                var newDevice = Mapper.Map<ComposedDevice, ComposedDeviceWithNodeNameAndType>(d);
                newDevice.NodeDeviceLinks = new List<NodeDeviceLink>{ link };
                newDevice.NodeName = link.NodeName;
                newDevice.FullPath = link.NodeNamePath;
                return newDevice;
            })).SelectMany(d => d).ToList();
        }

        private static IEnumerable<ComposedDeviceWithNodeNameAndType> SplitUniversalApprovalToComposedDeviceWithMflName(IEnumerable<UniversalApproval> universalApprovals, IEnumerable<NodeDto> nodes)
        {
            // Produces one row per universal approval and takes its node name, path and type from
            // the node whose Id equals ApprovedInNodeId.
            return universalApprovals.Select(u =>
            {
                var newDevice = Mapper.Map<UniversalApproval, ComposedDeviceWithNodeNameAndType>(u);
                // Single throws if no node or more than one node has that id, and Id.Value throws
                // if a node's Id is null, so the DTO's node list must cover every approval exactly
                // once.
                var approvedNode = nodes.Single(n => n.Id.Value == u.ApprovedInNodeId);
                newDevice.NodeName = approvedNode.NodeName;
                newDevice.FullPath = approvedNode.NodeNamePath;
                newDevice.NodeType = Mapper.Map<NodeTypeEnum, NodeType>(approvedNode.NodeType);
                return newDevice;
            }).ToList();
        }

        private static void AttachComposedDevicesToPartsListItems(IEnumerable<PartsListItemDto> partsListItems, IEnumerable<ComposedDeviceDto> devices)
        {
            // Items with a null DeviceId are skipped and keep their current ComposedDevice. Every
            // other item needs exactly one device with that id, or Single throws.
            partsListItems.Where(p => p.DeviceId != null).ForEach(p => p.ComposedDevice = devices.Single(d => d.Device.Id == p.DeviceId));
        }

        private static void AttachComposedDevicesToOrderListItems(IEnumerable<OrderListItemDto> partsListItems, IEnumerable<ComposedDeviceDto> devices)
        {
            // Order list items carry no DeviceId, so the key is the Device.Id of their existing
            // placeholder ComposedDevice. Items without a ComposedDevice are skipped, and any item
            // that has one must also have a non-null Device.
            partsListItems.Where(p => p.ComposedDevice?.Device.Id != null).ForEach(p => p.ComposedDevice = devices.Single(d => d.Device.Id == p.ComposedDevice.Device.Id));
        }

        private static LargeJobDataContent MapMissingDocumentsReportLargeJobDataContent(MissingDocumentsReportLargeJobDataContent missingDocumentsReportLargeJobDataContent, LargeJobDataContentDto resultDto)
        {
            // This report uses the MapToDeviceWithNeglectedDocumentInformation extension rather
            // than AutoMapper, and the result replaces the analyzer information from the first
            // mapping.
            missingDocumentsReportLargeJobDataContent.ApprovedDevicesAnalyzerInformation = ((MissingDocumentsReportLargeJobDataContentDto)resultDto).ApprovedDevicesAnalyzerInformation.MapToDeviceWithNeglectedDocumentInformation().ToList();
            return missingDocumentsReportLargeJobDataContent;
        }

        private static LargeJobDataContent MapRequestForNewDeviceReportLargeJobDataContent(RequestForNewDeviceReportLargeJobDataContent requestForNewDeviceReportLargeJobDataContent, LargeJobDataContentDto resultDto) 
        {
            // Same pattern as the parts-list statistics report: a full second mapping, from which
            // only RequestDeviceTaskSummary is kept.
            requestForNewDeviceReportLargeJobDataContent.RequestDeviceTaskSummary = Mapper.Map<RequestForNewDeviceReportLargeJobDataContentDto, RequestForNewDeviceReportLargeJobDataContent>((RequestForNewDeviceReportLargeJobDataContentDto)resultDto).RequestDeviceTaskSummary;
            return requestForNewDeviceReportLargeJobDataContent;
        }

        private static LargeJobDataContent MapDevicesReportLargeJobDataContent(UsedDevicesReportLargeJobDataContent usedDevicesReportLargeJobDataContent, LargeJobDataContentDto resultDto)
        {
            // The items are mapped one by one from the DTO, and no device lookup is done for this
            // report.
            usedDevicesReportLargeJobDataContent.PartsListItems = ((UsedDevicesReportLargeJobDataContentDto) resultDto).PartsListItems.Map<PartsListItemDto, PartsListItem>().ToList();
            return usedDevicesReportLargeJobDataContent;
        }

        private static LargeJobDataContent MapNumberOfApprovalsReportLargeJobDataContent(NumberOfApprovalsReportLargeJobDataContent numberOfApprovalsReportLargeJobDataContent, LargeJobDataContentDto resultDto)
        {
            // Each approved-device DTO is mapped to a DeviceWithApprovementCountInformation,
            // replacing whatever the first mapping set.
            numberOfApprovalsReportLargeJobDataContent.ApprovedDevicesWithNodeDeviceLinksInformation = ((NumberOfApprovalsReportLargeJobDataContentDto) resultDto).ApprovedDevicesWithNodeDeviceLinksInformation.Map<ApprovedDeviceWithNodeDeviceLinksInformationDto, DeviceWithApprovementCountInformation>().ToList();
            return numberOfApprovalsReportLargeJobDataContent;
        }

        private static LargeJobDataContent MapSpecialApprovalsReportLargeJobDataContent(LargeJobDataContentDto resultDto, MflAndSpecialApprovalsReportLargeJobDataContent mflAndSpecialApprovalsReportLargeJobDataContent)
        {
            var result = (MflAndSpecialApprovalsReportLargeJobDataContentDto) resultDto;
            // The raw device DTOs, with null becoming an empty list, are kept because both the
            // node-name restore and AttachNodeTypes use them as their source.
            var devicesWithoutUniversalApproval = result.ApprovedDevicesAnalyzerInformation.Devices.EmptyListIfNull().ToList();
            var regularComposedDevices = ((IList<ComposedDevice>) result.ApprovedDevicesAnalyzerInformation.Devices.MapToComposedDevices().ToList()).RestoreNodesAndNodeNamesUsing(devicesWithoutUniversalApproval);
            var universalApprovals = result.ApprovedDevicesAnalyzerInformation.UniversalApprovals.EmptyListIfNull().ToList().MapToUniversalApprovals().ToList();
            // Device rows come first and universal-approval rows follow. For example, two devices
            // with two and one links plus three approvals give six rows: three device rows, then
            // three approval rows. AttachNodeTypes then runs over the combined list.
            mflAndSpecialApprovalsReportLargeJobDataContent.ComposedDevices = SplitComposedDeviceToComposedDeviceWithMflName(regularComposedDevices).ToList().Concat(SplitUniversalApprovalToComposedDeviceWithMflName(universalApprovals, result.ApprovedDevicesAnalyzerInformation.NodesForUniversalApprovals)).ToList().AttachNodeTypes(devicesWithoutUniversalApproval).ToList();
            return mflAndSpecialApprovalsReportLargeJobDataContent;
        }

        private LargeJobDataContent MapPartsListItemsReportLargeJobDataContent(LargeJobDataContentDto resultDto, PartsListItemsReportLargeJobDataContent partsListItemsReportLargeJobDataContent1)
        {
            var partsListItemsReportLargeJobDataContentDto = (PartsListItemsReportLargeJobDataContentDto) resultDto;
            // The branch is chosen by which hierarchy the report carries. The first test reads the
            // DTO, while the else-if reads the entity produced by the first mapping. If neither is
            // set, the entity is returned unchanged.
            if (partsListItemsReportLargeJobDataContentDto.NodesWithPartsListsAndPartsListItems != null)
            {
                // Flattens nodes to parts lists to items, treating any null collection as empty,
                // so devices can be looked up in one call for the whole report.
                var partsListItems = partsListItemsReportLargeJobDataContentDto.NodesWithPartsListsAndPartsListItems.EmptyListIfNull().SelectMany(x => x.PartsListsWithPartsListItems.EmptyListIfNull()).SelectMany(x => x.PartsListItems.EmptyListIfNull()).Select(x => x.PartsListItem).ToList();
                var devices = _cacheAndLazyLoadDevices.DevicesByPartsListItems(partsListItems);
                // Devices are attached to the DTO items before the mapping below, so the mapped
                // rows carry the full devices. Reversing these steps would leave the rows with
                // unresolved devices.
                AttachComposedDevicesToPartsListItems(partsListItems, devices);

                // The mapping flattens the node hierarchy into one row per item. ToList
                // materializes the rows, so the in-place name translation that follows persists in
                // the stored list.
                var regularPartsListItems = Mapper.Map<List<NodeWithPartsListsAndPartsListItemsDto>, PartsListItemsWithPartsListsAndNodesResponse>(partsListItemsReportLargeJobDataContentDto.NodesWithPartsListsAndPartsListItems.EmptyListIfNull().ToList()).PartsListItems.ToList();
                FixDevicePropertyDefinitionNames(regularPartsListItems);
                // Relies on the first mapping having created NodesWithPartsListsAndPartsListItems
                // on the entity, or this assignment throws NullReferenceException.
                partsListItemsReportLargeJobDataContent1.NodesWithPartsListsAndPartsListItems.PartsListItems = regularPartsListItems;
            }
            else if (partsListItemsReportLargeJobDataContent1.NodesWithPartsListsAndOrderListItems != null)
            {
                // Same flattening for order lists; partsListItems here holds order list items.
                var partsListItems = partsListItemsReportLargeJobDataContentDto.NodesWithPartsListsAndOrderListItems.EmptyListIfNull().SelectMany(x => x.PartsListsWithOrderListItems.EmptyListIfNull()).SelectMany(x => x.OrderListItems.EmptyListIfNull()).Select(x => x.OrderListItem).ToList();
                var devices = _cacheAndLazyLoadDevices.DevicesByOrderListItems(partsListItems);
                // Attaching before the mapping below has the same purpose as in the parts-list
                // branch.
                AttachComposedDevicesToOrderListItems(partsListItems, devices);

                var regularPartsListItems = Mapper.Map<List<NodeWithPartsListsAndOrderListItemsDto>, PartsListItemsWithPartsListsAndNodesResponse>(partsListItemsReportLargeJobDataContentDto.NodesWithPartsListsAndOrderListItems.EmptyListIfNull().ToList()).PartsListItems.ToList();
                FixDevicePropertyDefinitionNames(regularPartsListItems);
                partsListItemsReportLargeJobDataContent1.NodesWithPartsListsAndOrderListItems.PartsListItems = regularPartsListItems;
            }
            return partsListItemsReportLargeJobDataContent1;
        }

        private LargeJobDataContent MapDuplicateDevicesReportLargeJobDataContent(DuplicateDevicesReportLargeJobDataContent duplicateDevicesReportLargeJobDataContent, LargeJobDataContentDto resultDto)
        {
            // The DTO's device list is sent to the device cache, and the devices it returns are
            // mapped to entities.
            duplicateDevicesReportLargeJobDataContent.ComposedDevices = _cacheAndLazyLoadDevices.Devices(((DuplicateDevicesReportLargeJobDataContentDto) resultDto).ComposedDevices).MapToComposedDevices().ToList();
            return duplicateDevicesReportLargeJobDataContent;
        }

        private LargeJobDataContent MapLockedDevicesReportLargeJobDataContent(LockedDevicesReportLargeJobDataContent lockedDevicesReportLargeJobDataContent1, LargeJobDataContentDto resultDto)
        {
            lockedDevicesReportLargeJobDataContent1.ComposedDevices = _cacheAndLazyLoadDevices.Devices(((LockedDevicesReportLargeJobDataContentDto)resultDto).ComposedDevices).MapToComposedDevices().ToList();
            return lockedDevicesReportLargeJobDataContent1;
        }

        private LargeJobDataContent MapNoProjectOrMflApprovalReportLargeJobDataContent(NoProjectOrMflApprovalReportLargeJobDataContent noProjectOrMflApprovalReportLargeJobDataContent, LargeJobDataContentDto resultDto)
        {
            // Null is replaced by an empty list here before the cache is asked for devices.
            noProjectOrMflApprovalReportLargeJobDataContent.ComposedDevices = _cacheAndLazyLoadDevices.Devices(((NoProjectOrMflApprovalReportLargeJobDataContentDto)resultDto).ComposedDevices.EmptyIfNull().ToList()).MapToComposedDevices().ToList();
            return noProjectOrMflApprovalReportLargeJobDataContent;
        }

        private LargeJobDataContent MapNoChapterLinkReportLargeJobDataContent(NoChapterLinkReportLargeJobDataContent noChapterLinkReportLargeJobDataContent1, LargeJobDataContentDto resultDto)
        {
            noChapterLinkReportLargeJobDataContent1.ComposedDevices = _cacheAndLazyLoadDevices.Devices(((NoChapterLinkReportLargeJobDataContentDto)resultDto).ComposedDevices.EmptyIfNull().ToList()).MapToComposedDevices().ToList();
            return noChapterLinkReportLargeJobDataContent1;
        }

        private LargeJobDataContent MapMflApprovalHistoryReportLargeJobDataContent(LargeJobDataContentDto resultDto, MflApprovalHistoryReportLargeJobDataContent mflApprovalHistoryReportLargeJobDataContent)
        {
            // A null history list becomes empty, so the attach and mapping steps below work on an
            // empty list.
            var result = ((MflApprovalHistoryReportLargeJobDataContentDto) resultDto).NodeDeviceLinkHistoryActionsForNodes.EmptyIfNull().ToList();
            // Receives the raw, possibly null, list because the helper does its own null check.
            var devicesForNodeDeviceLinkHistoryActionEntryForNode = GetDevicesForNodeDeviceLinkHistoryActionEntryForNodeFromCache(((MflApprovalHistoryReportLargeJobDataContentDto)resultDto).NodeDeviceLinkHistoryActionsForNodes);

            // Entries whose NodeDeviceLinkHistoryActions is null are skipped, but every node must
            // have a NodeHistoryActions. Devices are attached to the DTO entries before mapping,
            // so the mapped entries carry them.
            AttachComposedDevicesToNodeDeviceLinkHistoryActionEntriesForNode(result.SelectMany(x => x.NodeHistoryActions.NodeDeviceLinkHistoryActions.EmptyListIfNull()), devicesForNodeDeviceLinkHistoryActionEntryForNode);
            // The mapping yields one list of entries per node, and SelectMany joins them into a
            // single flat list in node order.
            mflApprovalHistoryReportLargeJobDataContent.NodeDeviceLinkHistoryActionsForNodes = Mapper.Map<List<NodeDeviceLinkHistoryActionEntryForNodeDto>, List<List<NodeDeviceLinkHistoryActionEntryForNode>>>(result).SelectMany(x => x).ToList();
            return mflApprovalHistoryReportLargeJobDataContent;
        }

        private IEnumerable<ComposedDeviceDto> GetDevicesForNodeDeviceLinkHistoryActionEntryForNodeFromCache(IEnumerable<NodeDeviceLinkHistoryActionEntryForNodeDto> result)
        {
            // A null input returns an empty list without calling the cache.
            if (result == null)
            {
                return new List<ComposedDeviceDto>();
            }
            // Keeps the first entry for each Device.Id, so each device is requested only once. For
            // example, entries with device ids 3, 3 and 8 request devices 3 and 8.
            var composedDevices = result.SelectMany(x => x.NodeHistoryActions.NodeDeviceLinkHistoryActions.EmptyListIfNull()).Distinct(x => x.ComposedDevice.Device.Id).Select(r => r.ComposedDevice).ToList();
            return _cacheAndLazyLoadDevices.Devices(composedDevices);
        }

        private void FixDevicePropertyDefinitionNames(IEnumerable<PartsListItemWithPartsListAndNode> items)
        {
            // Any GUI language starting with "de", such as "de-CH", selects "de", and every other
            // value, such as "fr-FR", falls back to "en". GuiLanguage must not be null.
            var guiLanguage = _applicationContextProvider.User.ConfigData.Custom.GuiLanguage.StartsWith("de") ? "de" : "en";
            items.ForEach(i =>
            {
                // Null or empty names are left as they are. Each other name is parsed as a
                // MultilanguageString and replaced in place by its text for the chosen language.
                if (!String.IsNullOrEmpty(i.DevicePropertyName))
                {
                    var devicePropertyName = new MultilanguageString(i.DevicePropertyName);
                    i.DevicePropertyName = devicePropertyName[guiLanguage];
                }
            });
        }
    }
}
