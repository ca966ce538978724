// Stand-in of the Lanvolia server: IWcfUniversalApprovalService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfUniversalApprovalService : IWcfUniversalApprovalService
    {
        public UniversalApprovalDto SaveUniversalApproval(SaveUniversalApprovalRequestDto saveUniversalApprovalRequestDto)
        {
            UniversalApprovalDto approval = saveUniversalApprovalRequestDto.UniversalApproval;
            UserDto user = Session.Current.User;
            bool isNew = approval.Id == null;
            approval.ManufacturerName = Store.Get<ManufacturerDto>(approval.ManufacturerId)?.ManufacturerName ?? approval.ManufacturerName;
            approval.DeviceClassName = Store.Get<DeviceClassDto>(approval.DeviceClassId)?.DeviceClassName ?? approval.DeviceClassName;
            approval.DeviceTypeName = Store.Get<DeviceTypeDto>(approval.DeviceTypeId)?.DeviceTypeName ?? approval.DeviceTypeName;
            approval.ApprovedInNodeNamePath = Store.Get<NodeDto>(approval.ApprovedInNodeId)?.NodeNamePath;
            approval.DateCreated = isNew ? DateTime.Now : approval.DateCreated;
            approval.UserIdCreated = isNew ? user.Id.Value : approval.UserIdCreated;
            approval.UserNameCreated = isNew ? user.UserName : approval.UserNameCreated;
            approval.DateUpdated = DateTime.Now;
            approval.UserIdUpdated = user.Id.Value;
            approval.UserNameUpdated = user.UserName;
            Store.Save(approval);
            foreach (UniversalApprovalDocumentDto document in saveUniversalApprovalRequestDto.UniversalApprovalDocuments ?? new List<UniversalApprovalDocumentDto>())
            {
                if (document.Id == null)
                {
                    WcfDocumentUploadService.AddTo("UniversalApproval", approval.Id.Value, document);
                }
                else
                {
                    WcfDocumentUploadService.Update(document, document.UploadIdentifier != null);
                }
            }

            return WithRights(approval);
        }

        public void DeleteUniversalApproval(UniversalApprovalDto universalApprovalDto, bool force)
        {
            var targets = Store.Where<UniversalApprovalDto>(("ReferenceUniversalApprovalId", universalApprovalDto.Id));
            if (targets.Any() && !force)
            {
                throw new FaultException<TargetUniversalApprovalsStillExistFault>(new TargetUniversalApprovalsStillExistFault { ReferenceUniversalApprovalId = universalApprovalDto.Id.Value }, "TargetUniversalApprovalsStillExistException");
            }

            targets.ForEach(Store.Delete);
            WcfDocumentUploadService.RemoveFrom<UniversalApprovalDocumentDto>("UniversalApproval", universalApprovalDto.Id.Value);
            Store.Delete(universalApprovalDto);
        }

        public void DeleteUniversalApprovals(IList<UniversalApprovalDto> universalApprovals, bool force) => universalApprovals.ToList().ForEach(u => DeleteUniversalApproval(u, force));

        public IList<UniversalApprovalDto> CreateTargetUniversalApprovalsByReferenceUniversalApprovals(IList<CreateTargetUniversalApprovalDto> createTargetUniversalApprovals)
        {
            return createTargetUniversalApprovals.Select(c => CopyOf(c.ReferenceUniversalApprovalId, c.ApprovedInNodeId, c.ReferenceUniversalApprovalId)).ToList();
        }

        public IList<UniversalApprovalDto> CreateReferenceUniversalApprovalByReferenceUniversalApprovals(IList<CopyUniversalApprovalAsReferenceUniversalApprovalDto> copyUniversalApprovalAsReferenceUniversalApprovals)
        {
            return copyUniversalApprovalAsReferenceUniversalApprovals.Select(c => CopyOf(c.SourceUniversalApprovalId, c.ApprovedInNodeId, null)).ToList();
        }

        public UniversalApprovalDto GetUniversalApprovalById(int id) => WithRights(Store.Get<UniversalApprovalDto>(id));

        public IList<UniversalApprovalDto> GetTargetUniversalApprovalsByReferenceUniversalApproval(int referenceUniversalApprovalId) => Store.Where<UniversalApprovalDto>(("ReferenceUniversalApprovalId", referenceUniversalApprovalId)).Select(WithRights).ToList();

        public bool CheckForValidUniversalApprovalFilter(UniversalApprovalFilterCheckDto universalApprovalFilterCheckDto)
        {
            UniversalApprovalFilterDto filter = universalApprovalFilterCheckDto.Filter;
            UniversalApprovalTestDataDto test = universalApprovalFilterCheckDto.TestData;
            int? manufacturerId = Store.All<ManufacturerDto>().FirstOrDefault(m => string.Equals(m.ManufacturerName, test.ManufacturerName, StringComparison.OrdinalIgnoreCase))?.Id;
            return Matches(filter, manufacturerId, test.ArticleNumber, test.ArticleType, test.Standard, test.Denomination);
        }

        public IList<PartsListItemDto> GetMatchingPartsListItemsForNodeByUniversalApprovalFilter(UniversalApprovalFilterDto universalApprovalFilterDto, int nodeId)
        {
            var nodeIds = new[] { nodeId }.Concat(WcfNodeService.Descendants(nodeId).Select(n => n.Id.Value)).ToList();
            var lists = Store.All<PartsListDto>().Where(p => nodeIds.Contains(p.NodeId)).Select(p => p.Id).ToList();
            return Store.All<PartsListItemDto>().Where(i => lists.Contains(i.PartsListId))
                .Where(i => Matches(universalApprovalFilterDto, i.ConsolidatedManufacturerId, i.ConsolidatedArticleNumber ?? i.ImportArticleNumber, i.ImportArticleType, i.ImportStandard, i.ImportDenomination)).ToList();
        }

        public IList<CatalogArticleDto> GetMatchingCatalogArticlesForManufacturerByUniversalApprovalFilter(UniversalApprovalFilterDto universalApprovalFilterDto, int manufacturerId)
        {
            return Store.Where<CatalogArticleDto>(("ManufacturerId", manufacturerId)).Where(a => Matches(universalApprovalFilterDto, a.ManufacturerId, a.ArticleNumber, a.ArticleType, a.Standard, a.Denomination)).ToList();
        }

        public DeviceResponseDto GetMatchingDevicesByUniversalApprovalFilter(UniversalApprovalFilterDto universalApprovalFilterDto)
        {
            return WcfDeviceService.Response(Store.All<DeviceDto>().Where(d => Matches(universalApprovalFilterDto, d.ManufacturerId, d.ArticleNumber, d.ArticleType, d.Standard, d.Denomination)));
        }

        public IList<UniversalApprovalHistoryEntryDto> GetHistoryForUniversalApproval(int id)
        {
            return Store.Log.Where(c => c.Type == typeof(UniversalApprovalDto)).Select(c => new { c, Approval = c.As<UniversalApprovalDto>() }).Where(x => x.Approval.Id == id)
                .Select(x => new UniversalApprovalHistoryEntryDto { UniversalApproval = x.Approval, ChangeLogDateCreated = x.Approval.DateCreated, ChangeLogDateUpdated = x.c.At, ChangeLogUserNameUpdated = x.c.UserName })
                .OrderByDescending(h => h.ChangeLogDateUpdated).ToList();
        }

        /// <summary>The devices a universal approval approves: those its patterns match.</summary>
        internal static IEnumerable<DeviceDto> Matching(UniversalApprovalDto approval) => Store.All<DeviceDto>().Where(d => Approves(approval, d)).ToList();

        internal static bool Approves(UniversalApprovalDto approval, DeviceDto d) => Approves(approval, d.ManufacturerId, d.ArticleNumber, d.ArticleType, d.Standard, d.Denomination);

        /// <summary>Whether a universal approval approves a parts-list item: its consolidated data, or the imported where none is consolidated.</summary>
        internal static bool Approves(UniversalApprovalDto approval, PartsListItemDto i) => Approves(approval, i.ConsolidatedManufacturerId, i.ConsolidatedArticleNumber ?? i.ImportArticleNumber, i.ImportArticleType, i.ImportStandard, i.ImportDenomination);

        private static bool Approves(UniversalApprovalDto approval, int? manufacturerId, string articleNumber, string articleType, string standard, string denomination)
        {
            var filter = new UniversalApprovalFilterDto { ManufacturerIdPattern = approval.ManufacturerId, ArticleNumberPattern = approval.ArticleNumber, ArticleTypePattern = approval.ArticleType, StandardPattern = approval.Standard, DenominationPattern = approval.Denomination, IsRegexPattern = approval.IsRegexPattern };
            return Matches(filter, manufacturerId, articleNumber, articleType, standard, denomination);
        }

        /// <summary>A filter matches when the manufacturer is its own (if it names one) and each pattern it has matches (regular expressions, or texts with '*').</summary>
        private static bool Matches(UniversalApprovalFilterDto filter, int? manufacturerId, string articleNumber, string articleType, string standard, string denomination)
        {
            Func<string, string, bool> like = (text, pattern) => string.IsNullOrEmpty(pattern)
                || (filter.IsRegexPattern ? text != null && System.Text.RegularExpressions.Regex.IsMatch(text, "^(?:" + pattern + ")$", System.Text.RegularExpressions.RegexOptions.IgnoreCase) : text != null && WcfDeviceService.Like(text, pattern) && (pattern.Contains("*") || string.Equals(text.Trim(), pattern.Trim(), StringComparison.OrdinalIgnoreCase)));
            return (filter.ManufacturerIdPattern == null || filter.ManufacturerIdPattern == manufacturerId)
                && like(articleNumber, filter.ArticleNumberPattern) && like(articleType, filter.ArticleTypePattern) && like(standard, filter.StandardPattern) && like(denomination, filter.DenominationPattern);
        }

        private static UniversalApprovalDto CopyOf(int sourceId, int nodeId, int? referenceId)
        {
            UniversalApprovalDto copy = Store.Copy<UniversalApprovalDto>(Store.Get<UniversalApprovalDto>(sourceId) ?? throw new ArgumentException("Unknown universal approval " + sourceId));
            copy.Id = null;
            copy.ReferenceUniversalApprovalId = referenceId;
            copy.ApprovedInNodeId = WcfNodeService.Node(nodeId).Id;
            return new WcfUniversalApprovalService().SaveUniversalApproval(new SaveUniversalApprovalRequestDto { UniversalApproval = copy });
        }

        private static UniversalApprovalDto WithRights(UniversalApprovalDto approval)
        {
            if (approval != null)
            {
                approval.ManufacturerPermissionsForCurrentUser = approval.ManufacturerId == null ? new List<ManufacturerPermissionFunctionEnum>() : WcfPermissionService.ManufacturerFunctionsOf(Session.Current, approval.ManufacturerId.Value);
                approval.ApprovedInNodePermissionsForCurrentUser = approval.ApprovedInNodeId == null ? new List<NodePermissionFunctionEnum>() : WcfPermissionService.NodeFunctionsOf(Session.Current, approval.ApprovedInNodeId.Value);
            }

            return approval;
        }
    }
}
