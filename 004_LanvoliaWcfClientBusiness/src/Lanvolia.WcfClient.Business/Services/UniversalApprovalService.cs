/*
 * Offers universal approval operations by mapping entities to WCF DTOs, calling one injected
 * access object and mapping the replies back. Returned universal approvals pass through
 * FixMultiLanguageStrings with the languages from the application context provider. Methods that
 * know the target node attach it to the mapped results. Filter queries map the filter the same
 * way, and the device and parts-list item queries send returned device data through the injected
 * device cache before mapping.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Lanvolia.Common;
using Lanvolia.WcfClient.Business.Caching;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using CatalogArticleDto = Lanvolia.WcfDto.Dtos.CatalogArticleDto;
using ComposedDeviceDto = Lanvolia.WcfDto.Dtos.ComposedDeviceDto;
using PartsListItemDto = Lanvolia.WcfDto.Dtos.PartsListItemDto;
using UniversalApprovalDto = Lanvolia.WcfDto.Dtos.UniversalApprovalDto;

namespace Lanvolia.WcfClient.Business.Services
{
    public class UniversalApprovalService : ServiceBase, IUniversalApprovalService
    {
        private readonly IUniversalApprovalServiceAccess _universalApprovalServiceAccess;
        /// <summary>
        /// Used to load device DTOs for filter matches before they are mapped into entities.
        /// </summary>
        private readonly ICacheAndLazyLoadDevices _cacheAndLazyLoadDevices;
        /// <summary>
        /// Supplies the Languages passed to FixMultiLanguageStrings for each returned approval.
        /// </summary>
        private readonly IApplicationContextProvider _applicationContextProvider;

        public UniversalApprovalService(IUniversalApprovalServiceAccess universalApprovalServiceAccess, IApplicationContextProvider applicationContextProvider, ICacheAndLazyLoadDevices cacheAndLazyLoadDevices)
        {
            _applicationContextProvider = applicationContextProvider;
            _universalApprovalServiceAccess = universalApprovalServiceAccess;
            _cacheAndLazyLoadDevices = cacheAndLazyLoadDevices;

        }

        /// <summary>
        /// Only the first node is used, and it is read before the save. Nodes must hold at least
        /// one element, or First throws InvalidOperationException. The approval and its documents
        /// travel in one request. The node is handed to the mapping of the saved DTO, so the result
        /// is a new entity, not the argument.
        /// </summary>
        public UniversalApproval SaveUniversalApproval(UniversalApproval universalApproval, List<UniversalApprovalDocument> universalApprovalDocuments)
        {
            var node = universalApproval.Nodes.First();

            var request = new SaveUniversalApprovalRequestDto
            {
                UniversalApproval = Mapper.Map<UniversalApproval, UniversalApprovalDto>(universalApproval),
                UniversalApprovalDocuments = Mapper.Map<List<UniversalApprovalDocument>, List<UniversalApprovalDocumentDto>>(universalApprovalDocuments),
            };
            var universalApprovalDto = _universalApprovalServiceAccess.SaveUniversalApproval(request);
            var result = universalApprovalDto.MapToUniversalApprovalAndAttachNode(node);
            result.FixMultiLanguageStrings(_applicationContextProvider.Languages);
            return result;
        }

        /// <summary>
        /// forceDeletion defaults to false and is forwarded as is; all approvals go in one call.
        /// </summary>
        public void DeleteMultipleUniversalApprovals(List<UniversalApproval> universalApprovals,
            bool forceDeletion = false)
        {
            var universalApprovalDtos = Mapper.Map<List<UniversalApproval>, List<UniversalApprovalDto>>(universalApprovals);
            _universalApprovalServiceAccess.DeleteMultipleUniversalApprovals(universalApprovalDtos, forceDeletion);
        }

        public bool CheckForValidUniversalApprovalFilter(UniversalApprovalFilterCheck universalApprovalFilterCheckDto)
        {
            var universalApprovalFilterCheckDtoMapped = Mapper.Map<UniversalApprovalFilterCheck, UniversalApprovalFilterCheckDto>(universalApprovalFilterCheckDto);
            return _universalApprovalServiceAccess.CheckForValidUniversalApprovalFilter(universalApprovalFilterCheckDtoMapped);
        }

        /// <summary>
        /// Maps with MapToUniversalApproval, which takes no node, unlike SaveUniversalApproval.
        /// </summary>
        public UniversalApproval GetUniversalApprovalById(int universalApprovalId)
        {
            var result = _universalApprovalServiceAccess.GetUniversalApprovalById(universalApprovalId).MapToUniversalApproval();
            result.FixMultiLanguageStrings(_applicationContextProvider.Languages);
            return result;
        }

        /// <summary>
        /// History entries are mapped into the shared device-or-approval history entity, with no
        /// language fix applied.
        /// </summary>
        public IList<DeviceOrUniversalApprovalHistoryEntry> GetHistoryForUniversalApproval(int universalApprovalId)
        {
            var dtoResult = _universalApprovalServiceAccess.GetHistoryForUniversalApproval(universalApprovalId);
            var result = dtoResult.Map<UniversalApprovalHistoryEntryDto, DeviceOrUniversalApprovalHistoryEntry>();
            return result;
        }

        /// <summary>
        /// Sends one copy request per source approval, all aimed at the same node. For example,
        /// approvals with ids 5 and 7 and a node with id 3 give the requests (3, 5) and (3, 7).
        /// Each approval Id and node.Id must have a value.
        /// </summary>
        public List<UniversalApproval> CreateReferenceUniversalApprovalByReferenceUniversalApproval(List<UniversalApproval> universalApprovals, Node node)
        {
            var request = universalApprovals.Select(x => new CopyUniversalApprovalAsReferenceUniversalApprovalDto
            {
                ApprovedInNodeId = node.Id.Value,
                SourceUniversalApprovalId = x.Id.Value
            }).ToList();

            var resultDtos =
                _universalApprovalServiceAccess.CreateReferenceUniversalApprovalByReferenceUniversalApproval(request);
            var resultEntities = resultDtos.MapToUniversalApprovalsAndAttachNodeAndFixMultiLanguageStrings(node, _applicationContextProvider.Languages);
            return resultEntities.ToList();
        }

        /// <summary>
        /// Uses the same request shape as the reference copy but fills
        /// ReferenceUniversalApprovalId. One extension call attaches the node and fixes the strings
        /// of the results.
        /// </summary>
        public IList<UniversalApproval> CreateTargetUniversalApprovalsByReferenceUniversalApprovals(List<UniversalApproval> universalApprovals, Node node)
        {
            var request = universalApprovals.Select(u => new CreateTargetUniversalApprovalDto
                                                        {
                                                            ApprovedInNodeId = node.Id.Value,
                                                            ReferenceUniversalApprovalId = u.Id.Value
                                                        }).ToList();

            var resultDtos = _universalApprovalServiceAccess.CreateTargetUniversalApprovalsByReferenceUniversalApprovals(request);

            var result = resultDtos.MapToUniversalApprovalsAndAttachNodeAndFixMultiLanguageStrings(node, _applicationContextProvider.Languages).ToList();

            return result;
        }

        /// <summary>
        /// Results get no node attached; only the multi-language strings are fixed, after the
        /// mapped list is built.
        /// </summary>
        public IList<UniversalApproval> GetTargetUniversalApprovalsByReferenceUniversalApproval(int referenceUniversalApprovalId)
        {
            List<UniversalApproval> result = _universalApprovalServiceAccess.GetTargetUniversalApprovalsByReferenceUniversalApproval(referenceUniversalApprovalId).MapToUniversalApprovals().ToList();
            result.FixMultiLanguageStrings(_applicationContextProvider.Languages);
            return result;
        }
        
        /// <summary>
        /// The matching items come from the server first. Their devices are then fetched through
        /// the device cache, and both lists go to MapToPartsListItem to build the entities.
        /// </summary>
        public IList<PartsListItem> GetMatchingPartsListItemsForNodeByUniversalApprovalFilter(UniversalApprovalFilter universalApprovalFilter, int nodeId)
        {
            var universalApprovalFilterDto = AutoMapper.Mapper.Map<UniversalApprovalFilter, WcfDto.Dtos.UniversalApprovalFilterDto>(universalApprovalFilter);
            List<PartsListItemDto> universalApprovalMatchingPartsListItemDtos = _universalApprovalServiceAccess.GetMatchingPartsListItemsForNodeByUniversalApprovalFilter(universalApprovalFilterDto, nodeId);
            List<ComposedDeviceDto> deviceDtos =
                _cacheAndLazyLoadDevices.DevicesByPartsListItems(universalApprovalMatchingPartsListItemDtos);
            return universalApprovalMatchingPartsListItemDtos.MapToPartsListItem(deviceDtos).ToList();

        }

        /// <summary>
        /// Only the Devices of the response are used. They go through the device cache before being
        /// mapped to ComposedDevice entities.
        /// </summary>
        public IList<ComposedDevice> GetMatchingDevicesByUniversalApprovalFilter(UniversalApprovalFilter universalApprovalFilter)
        {
            var universalApprovalFilterDto = AutoMapper.Mapper.Map<UniversalApprovalFilter, WcfDto.Dtos.UniversalApprovalFilterDto>(universalApprovalFilter);
            WcfDto.Dtos.Response.DeviceResponseDto matchingDevices = _universalApprovalServiceAccess.GetMatchingDevicesByUniversalApprovalFilter(universalApprovalFilterDto);
            return _cacheAndLazyLoadDevices.Devices(matchingDevices.Devices).MapToComposedDevices().ToList();
        }

        /// <summary>
        /// Sends manufacturerId alongside the mapped filter and maps the returned DTO list straight
        /// to entities, with no language fix.
        /// </summary>
        public IList<CatalogArticle> GetMatchingCatalogArticlesByUniversalApprovalFilter(UniversalApprovalFilter universalApprovalFilter, int manufacturerId)
        {
            var universalApprovalFilterDto = AutoMapper.Mapper.Map<UniversalApprovalFilter, WcfDto.Dtos.UniversalApprovalFilterDto>(universalApprovalFilter);
            return AutoMapper.Mapper.Map<List<CatalogArticleDto>, List<CatalogArticle>>(_universalApprovalServiceAccess.
                GetMatchingCatalogARticlesByUniversalApprovalFilter(universalApprovalFilterDto, manufacturerId));
        }
    }
}
