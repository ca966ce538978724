/*
 * Declares universal-approval calls: save, delete, look up by id with history, check a filter,
 * create or list target approvals from a reference approval, copy reference approvals, and match
 * parts-list items, devices or catalog articles against a filter.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IUniversalApprovalServiceAccess : IServiceAccess
    {
        UniversalApprovalDto SaveUniversalApproval(SaveUniversalApprovalRequestDto dto);
        /// <summary>
        /// forceDeletion is passed for the whole batch, not per approval.
        /// </summary>
        void DeleteMultipleUniversalApprovals(List<UniversalApprovalDto> universalApprovalDtos, bool forceDeletion);
        /// <summary>
        /// Returns only a bool, with no detail about why a filter fails.
        /// </summary>
        bool CheckForValidUniversalApprovalFilter(UniversalApprovalFilterCheckDto universalApprovalFilterCheckDto);
        UniversalApprovalDto GetUniversalApprovalById(int universalApprovalId);
        List<UniversalApprovalHistoryEntryDto> GetHistoryForUniversalApproval(int universalApprovalId);
        List<UniversalApprovalDto> CreateTargetUniversalApprovalsByReferenceUniversalApprovals(List<CreateTargetUniversalApprovalDto> dtos);
        List<UniversalApprovalDto> GetTargetUniversalApprovalsByReferenceUniversalApproval(int referenceUniversalApprovalId);
        /// <summary>
        /// The three matching calls take the same filter type. Parts-list items add a node id,
        /// catalog articles add a manufacturer id, and devices add nothing.
        /// </summary>
        List<PartsListItemDto> GetMatchingPartsListItemsForNodeByUniversalApprovalFilter(UniversalApprovalFilterDto universalApprovalFilter, int nodeId);
        DeviceResponseDto GetMatchingDevicesByUniversalApprovalFilter(UniversalApprovalFilterDto searchDto);
        List<CatalogArticleDto> GetMatchingCatalogARticlesByUniversalApprovalFilter(UniversalApprovalFilterDto searchDto, int manufacturerId);
        List<UniversalApprovalDto> CreateReferenceUniversalApprovalByReferenceUniversalApproval(List<CopyUniversalApprovalAsReferenceUniversalApprovalDto> dto);
    }
}
