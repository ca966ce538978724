/*
 * Forwards universal approval operations to one injected WCF service. Saving, lookup, history,
 * reference and target approval creation, and filter matching against parts list items, devices
 * and catalog articles go through this path. Most results that arrive as sequences are
 * materialized with ToList. Deleting several approvals is the one method that loops, issuing one
 * service call per approval instead of a single batch call.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class UniversalApprovalServiceAccess : IUniversalApprovalServiceAccess
    {
        private readonly IWcfUniversalApprovalService _wcfUniversalApprovalService;

        public UniversalApprovalServiceAccess(IWcfUniversalApprovalService wcfUniversalApprovalService)
        {
            _wcfUniversalApprovalService = wcfUniversalApprovalService;
        }

        /// <summary>
        /// Returns the saved approval as produced by the service.
        /// </summary>
        public UniversalApprovalDto SaveUniversalApproval(SaveUniversalApprovalRequestDto dto)
        {
            return _wcfUniversalApprovalService.SaveUniversalApproval(dto);
        }

        /// <summary>
        /// Deletes one approval per service call, all with the same forceDeletion flag. An empty
        /// list makes no calls. If a call throws, the loop stops. For example, with three DTOs
        /// where the second fails, the first deletion has already been sent and the third is never
        /// attempted. A null list throws NullReferenceException at the foreach.
        /// </summary>
        public void DeleteMultipleUniversalApprovals(List<UniversalApprovalDto> universalApprovalDtos, bool forceDeletion)
        {
            foreach (var dto in universalApprovalDtos)
            {
                _wcfUniversalApprovalService.DeleteUniversalApproval(dto, forceDeletion);
            }
        }

        /// <summary>
        /// Returns the service's verdict on the filter directly, and this method does not act on
        /// it.
        /// </summary>
        public bool CheckForValidUniversalApprovalFilter(UniversalApprovalFilterCheckDto universalApprovalFilterCheckDto)
        {
            return _wcfUniversalApprovalService.CheckForValidUniversalApprovalFilter(universalApprovalFilterCheckDto);
        }

        public UniversalApprovalDto GetUniversalApprovalById(int universalApprovalId)
        {
            return _wcfUniversalApprovalService.GetUniversalApprovalById(universalApprovalId);
        }

        /// <summary>
        /// ToList turns the service's sequence into a List; a null result would throw
        /// ArgumentNullException.
        /// </summary>
        public List<UniversalApprovalHistoryEntryDto> GetHistoryForUniversalApproval(int universalApprovalId)
        {
            return _wcfUniversalApprovalService.GetHistoryForUniversalApproval(universalApprovalId).ToList();
        }

        public List<UniversalApprovalDto> CreateTargetUniversalApprovalsByReferenceUniversalApprovals(List<CreateTargetUniversalApprovalDto> dtos)
        {
            return _wcfUniversalApprovalService.CreateTargetUniversalApprovalsByReferenceUniversalApprovals(dtos).ToList();
        }

        /// <summary>
        /// The singular method name maps to the plural service operation, and the list of copy
        /// requests is sent in one call.
        /// </summary>
        public List<UniversalApprovalDto> CreateReferenceUniversalApprovalByReferenceUniversalApproval(List<CopyUniversalApprovalAsReferenceUniversalApprovalDto> dto)
        {
            return _wcfUniversalApprovalService.CreateReferenceUniversalApprovalByReferenceUniversalApprovals(dto).ToList();
        }

        public List<UniversalApprovalDto> GetTargetUniversalApprovalsByReferenceUniversalApproval(int referenceUniversalApprovalId)
        {
            return _wcfUniversalApprovalService.GetTargetUniversalApprovalsByReferenceUniversalApproval(referenceUniversalApprovalId).ToList();
        }

        public List<PartsListItemDto> GetMatchingPartsListItemsForNodeByUniversalApprovalFilter(UniversalApprovalFilterDto universalApprovalFilter, int nodeId)
        {
            return _wcfUniversalApprovalService.GetMatchingPartsListItemsForNodeByUniversalApprovalFilter(universalApprovalFilter, nodeId).ToList();
        }

        /// <summary>
        /// Unlike the neighbouring methods, the response DTO is returned without conversion.
        /// </summary>
        public DeviceResponseDto GetMatchingDevicesByUniversalApprovalFilter(UniversalApprovalFilterDto searchDto)
        {
            return _wcfUniversalApprovalService.GetMatchingDevicesByUniversalApprovalFilter(searchDto);
        }

        /// <summary>
        /// Calls the service operation scoped to a manufacturer, passing the filter and
        /// manufacturerId together, and materializes the result with ToList.
        /// </summary>
        public List<CatalogArticleDto> GetMatchingCatalogARticlesByUniversalApprovalFilter(UniversalApprovalFilterDto searchDto, int manufacturerId)
        {
            return _wcfUniversalApprovalService.GetMatchingCatalogArticlesForManufacturerByUniversalApprovalFilter(searchDto, manufacturerId).ToList();
        }
    }
}
