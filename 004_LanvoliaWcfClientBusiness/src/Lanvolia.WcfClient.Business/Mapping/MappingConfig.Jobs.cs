/*
 * Registers AutoMapper maps that turn the WCF job DTOs into client job entities: job parameters,
 * job results, large report data content, the top-level job records and import and download
 * results. The concrete maps are registered first, and the base-class maps then list each of them
 * with Include, so mapping through a base type yields the matching derived entity. Two spots call
 * the static Mapper while a mapping runs rather than while it is configured, so that static
 * instance must already hold the needed maps. A helper turns one node's history actions into
 * entries that each carry that node's name.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.Jobs;
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;
using Lanvolia.WcfClient.Common.Entities.Jobs.ReportLargeJobData;
using Lanvolia.WcfClient.Common.Entities.Jobs.Results;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfDto.Dtos;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Business.Mapping
{
    public static partial class MappingConfig
    {
        /// <summary>
        /// Adds every job-related map to the given configuration expression and returns nothing.
        /// When a new job type is added, it needs its own CreateMap here and an Include line in the
        /// matching base map further down; with only the CreateMap, mapping through the base type
        /// gives a plain base entity.
        /// </summary>
        private static void RegisterJobParameters(IMapperConfigurationExpression cfg)
        {
            // register sub-classes for mappings
            cfg.CreateMap<PartsListToReanalyzeDto, PartsListToReanalyze>();

            // job parameters
            cfg.CreateMap<CatalogArticleExcelImportJobParametersDto, CatalogArticleExcelImportJobParameters>();
            // Each parameter pair is mapped by AutoMapper's convention, matching destination
            // members to source members of the same name with no custom rules.
            cfg.CreateMap<PartsListCadImportJobParametersDto, PartsListCadImportJobParameters>();
            cfg.CreateMap<PartsListExcelImportJobParametersDto, PartsListExcelImportJobParameters>();
            cfg.CreateMap<PartsListItemsPerNodeAnalyzerExportJobParametersDto, PartsListItemsPerNodeAnalyzerExportJobParameters>();
            cfg.CreateMap<ReanalyzeMultiplePartsListsJobParametersDto, ReanalyzeMultiplePartsListsJobParameters>();
            cfg.CreateMap<ReanalyzePartsListJobParametersDto, ReanalyzePartsListJobParameters>();
            cfg.CreateMap<PartsListStatusReportExportJobParametersDto, PartsListStatusReportExportJobParameters>();
            cfg.CreateMap<UsedDevicesReportJobParametersDto, UsedDevicesReportJobParameters>();
            cfg.CreateMap<NumberOfPartsListsReportJobParametersDto, NumberOfPartsListsReportJobParameters>();
            cfg.CreateMap<NoChapterLinkReportJobParametersDto, NoChapterLinkReportJobParameters>();
            cfg.CreateMap<NoProjectOrMflApprovalReportJobParametersDto, NoProjectOrMflApprovalReportJobParameters>();
            cfg.CreateMap<NumberOfApprovalsReportJobParametersDto, NumberOfApprovalsReportJobParameters>();
            cfg.CreateMap<MflAndSpecialApprovalsReportJobParametersDto, MflAndSpecialApprovalsReportJobParameters>();
            cfg.CreateMap<MissingDocumentsReportJobParametersDto, MissingDocumentsReportJobParameters>();
            cfg.CreateMap<DuplicateDevicesReportJobParametersDto, DuplicateDevicesReportJobParameters>();
            cfg.CreateMap<LockedDevicesReportJobParametersDto, LockedDevicesReportJobParameters>();
            cfg.CreateMap<MflApprovalHistoryReportJobParametersDto, MflApprovalHistoryReportJobParameters>();
            cfg.CreateMap<RequestForNewDeviceReportJobParametersDto, RequestForNewDeviceReportJobParameters>();
            cfg.CreateMap<PartsListItemsReportJobParametersDto, PartsListItemsReportJobParameters>();

            // job results
            cfg.CreateMap<CatalogArticleExcelImportJobResultDto, CatalogArticleExcelImportJobResult>();
            // Result maps follow the same convention; NoJobResultDto is mapped like the others so
            // a job without real output still maps to a concrete result type.
            cfg.CreateMap<PartsListExcelImportJobResultDto, PartsListExcelImportJobResult>();
            cfg.CreateMap<PartsListItemsPerNodeAnalyzerExportJobResultDto, PartsListItemsPerNodeAnalyzerExportJobResult>();
            cfg.CreateMap<PartsListStatusReportExportJobResultDto, PartsListStatusReportExportJobResult>();
            cfg.CreateMap<PartsListCadImportJobResultDto, PartsListCadImportJobResult>();
            cfg.CreateMap<NoJobResultDto, NoJobResult>();
            cfg.CreateMap<UsedDevicesReportJobResultDto, UsedDevicesReportJobResult>();
            cfg.CreateMap<NumberOfPartsListsReportJobResultDto, NumberOfPartsListsReportJobResult>();
            cfg.CreateMap<NoChapterLinkReportJobResultDto, NoChapterLinkReportJobResult>();
            cfg.CreateMap<NoProjectOrMflApprovalReportJobResultDto, NoProjectOrMflApprovalReportJobResult>();
            cfg.CreateMap<NumberOfApprovalsReportJobResultDto, NumberOfApprovalsReportJobResult>();
            cfg.CreateMap<MflAndSpecialApprovalsReportJobResultDto, MflAndSpecialApprovalsReportJobResult>();
            cfg.CreateMap<MissingDocumentsReportJobResultDto, MissingDocumentsReportJobResult>();
            cfg.CreateMap<DuplicateDevicesReportJobResultDto, DuplicateDevicesReportJobResult>();
            cfg.CreateMap<LockedDevicesReportJobResultDto, LockedDevicesReportJobResult>();
            cfg.CreateMap<MflApprovalHistoryReportJobResultDto, MflApprovalHistoryReportJobResult>();
            cfg.CreateMap<RequestForNewDeviceReportJobResultDto, RequestForNewDeviceReportJobResult>();
            cfg.CreateMap<PartsListItemsReportJobResultDto, PartsListItemsReportJobResult>();

            // report larg job data content
            cfg.CreateMap<LargeJobDataContentDto, LargeJobDataContent>();
            cfg.CreateMap<DuplicateDevicesReportLargeJobDataContentDto, DuplicateDevicesReportLargeJobDataContent>();
            cfg.CreateMap<LockedDevicesReportLargeJobDataContentDto, LockedDevicesReportLargeJobDataContent>();
            cfg.CreateMap<MflAndSpecialApprovalsReportLargeJobDataContentDto, MflAndSpecialApprovalsReportLargeJobDataContent>();
            cfg.CreateMap<NoChapterLinkReportLargeJobDataContentDto, NoChapterLinkReportLargeJobDataContent>();
            cfg.CreateMap<NoProjectOrMflApprovalReportLargeJobDataContentDto, NoProjectOrMflApprovalReportLargeJobDataContent>();
            cfg.CreateMap<NumberOfApprovalsReportLargeJobDataContentDto, NumberOfApprovalsReportLargeJobDataContent>();
            cfg.CreateMap<NumberOfPartsListsReportLargeJobDataContentDto, NumberOfPartsListsReportLargeJobDataContent>();
            cfg.CreateMap<PartsListItemsReportLargeJobDataContentDto, PartsListItemsReportLargeJobDataContent>();
            cfg.CreateMap<RequestForNewDeviceReportLargeJobDataContentDto, RequestForNewDeviceReportLargeJobDataContent>();
            cfg.CreateMap<UsedDevicesReportLargeJobDataContentDto, UsedDevicesReportLargeJobDataContent>();
            // ApprovedDevicesAnalyzerInformation is skipped, so after mapping it keeps whatever
            // value the new destination object starts with. This also stops configuration
            // validation from reporting it as an unmapped member.
            cfg.CreateMap<MissingDocumentsReportLargeJobDataContentDto, MissingDocumentsReportLargeJobDataContent>()
                .ForMember(dest => dest.ApprovedDevicesAnalyzerInformation, m => m.Ignore());
            // NodeDeviceLinkHistoryActionsForNodes is likewise skipped and keeps the destination's
            // initial value; nothing in this map fills it.
            cfg.CreateMap<MflApprovalHistoryReportLargeJobDataContentDto, MflApprovalHistoryReportLargeJobDataContent>()
                .ForMember(dest => dest.NodeDeviceLinkHistoryActionsForNodes, m => m.Ignore());

            // polymorphic mappings for job-classes (inheritance)
            cfg.CreateMap<JobParametersDto, JobParameters>()
                .Include<CatalogArticleExcelImportJobParametersDto, CatalogArticleExcelImportJobParameters>()
                .Include<PartsListCadImportJobParametersDto, PartsListCadImportJobParameters>()
                .Include<PartsListExcelImportJobParametersDto, PartsListExcelImportJobParameters>()
                .Include<PartsListItemsPerNodeAnalyzerExportJobParametersDto, PartsListItemsPerNodeAnalyzerExportJobParameters>()
                .Include<ReanalyzeMultiplePartsListsJobParametersDto, ReanalyzeMultiplePartsListsJobParameters>()
                .Include<ReanalyzePartsListJobParametersDto, ReanalyzePartsListJobParameters>()
                .Include<PartsListStatusReportExportJobParametersDto, PartsListStatusReportExportJobParameters>()
                .Include<UsedDevicesReportJobParametersDto, UsedDevicesReportJobParameters>()
                .Include<NumberOfPartsListsReportJobParametersDto, NumberOfPartsListsReportJobParameters>()
                .Include<NoChapterLinkReportJobParametersDto, NoChapterLinkReportJobParameters>()
                .Include<NoProjectOrMflApprovalReportJobParametersDto, NoProjectOrMflApprovalReportJobParameters>()
                .Include<NumberOfApprovalsReportJobParametersDto, NumberOfApprovalsReportJobParameters>()
                .Include<MflAndSpecialApprovalsReportJobParametersDto, MflAndSpecialApprovalsReportJobParameters>()
                .Include<MissingDocumentsReportJobParametersDto, MissingDocumentsReportJobParameters>()
                .Include<DuplicateDevicesReportJobParametersDto, DuplicateDevicesReportJobParameters>()
                .Include<LockedDevicesReportJobParametersDto, LockedDevicesReportJobParameters>()
                .Include<MflApprovalHistoryReportJobParametersDto, MflApprovalHistoryReportJobParameters>()
                .Include<RequestForNewDeviceReportJobParametersDto, RequestForNewDeviceReportJobParameters>()
                .Include<PartsListItemsReportJobParametersDto, PartsListItemsReportJobParameters>();

            // Same dispatch for results: a source whose runtime type is NoJobResultDto, mapped to
            // JobResult, produces a NoJobResult. A result DTO type left off this list maps only
            // its base members.
            cfg.CreateMap<JobResultDto, JobResult>()
                .Include<CatalogArticleExcelImportJobResultDto, CatalogArticleExcelImportJobResult>()
                .Include<PartsListExcelImportJobResultDto, PartsListExcelImportJobResult>()
                .Include<PartsListItemsPerNodeAnalyzerExportJobResultDto, PartsListItemsPerNodeAnalyzerExportJobResult>()
                .Include<PartsListStatusReportExportJobResultDto, PartsListStatusReportExportJobResult>()
                .Include<PartsListCadImportJobResultDto, PartsListCadImportJobResult>()
                .Include<NoJobResultDto, NoJobResult>()
                .Include<UsedDevicesReportJobResultDto, UsedDevicesReportJobResult>()
                .Include<NumberOfPartsListsReportJobResultDto, NumberOfPartsListsReportJobResult>()
                .Include<NoChapterLinkReportJobResultDto, NoChapterLinkReportJobResult>()
                .Include<NoProjectOrMflApprovalReportJobResultDto, NoProjectOrMflApprovalReportJobResult>()
                .Include<NumberOfApprovalsReportJobResultDto, NumberOfApprovalsReportJobResult>()
                .Include<MflAndSpecialApprovalsReportJobResultDto, MflAndSpecialApprovalsReportJobResult>()
                .Include<MissingDocumentsReportJobResultDto, MissingDocumentsReportJobResult>()
                .Include<DuplicateDevicesReportJobResultDto, DuplicateDevicesReportJobResult>()
                .Include<LockedDevicesReportJobResultDto, LockedDevicesReportJobResult>()
                .Include<MflApprovalHistoryReportJobResultDto, MflApprovalHistoryReportJobResult>()
                .Include<RequestForNewDeviceReportJobResultDto, RequestForNewDeviceReportJobResult>()
                .Include<PartsListItemsReportJobResultDto, PartsListItemsReportJobResult>();

            // Dispatch for large report content. This list holds twelve derived types, the same
            // twelve given concrete maps above.
            cfg.CreateMap<LargeJobDataContentDto, LargeJobDataContent>()
                .Include<DuplicateDevicesReportLargeJobDataContentDto, DuplicateDevicesReportLargeJobDataContent>()
                .Include<LockedDevicesReportLargeJobDataContentDto, LockedDevicesReportLargeJobDataContent>()
                .Include<MflAndSpecialApprovalsReportLargeJobDataContentDto, MflAndSpecialApprovalsReportLargeJobDataContent>()
                .Include<MflApprovalHistoryReportLargeJobDataContentDto, MflApprovalHistoryReportLargeJobDataContent>()
                .Include<MissingDocumentsReportLargeJobDataContentDto, MissingDocumentsReportLargeJobDataContent>()
                .Include<NoChapterLinkReportLargeJobDataContentDto, NoChapterLinkReportLargeJobDataContent>()
                .Include<NoProjectOrMflApprovalReportLargeJobDataContentDto, NoProjectOrMflApprovalReportLargeJobDataContent>()
                .Include<NumberOfApprovalsReportLargeJobDataContentDto, NumberOfApprovalsReportLargeJobDataContent>()
                .Include<NumberOfPartsListsReportLargeJobDataContentDto, NumberOfPartsListsReportLargeJobDataContent>()
                .Include<PartsListItemsReportLargeJobDataContentDto, PartsListItemsReportLargeJobDataContent>()
                .Include<RequestForNewDeviceReportLargeJobDataContentDto, RequestForNewDeviceReportLargeJobDataContent>()
                .Include<UsedDevicesReportLargeJobDataContentDto, UsedDevicesReportLargeJobDataContent>();

            // top-level entities
            cfg.CreateMap<JobDto, Job>();
            // Job, JobDetails, PartsListToImportInCad and LargeJobData map by convention. Any of
            // their members typed as one of the base classes above go through the Include
            // dispatch.
            cfg.CreateMap<JobDetailsDto, JobDetails>();
            cfg.CreateMap<PartsListToImportInCadDto, PartsListToImportInCad>();
            cfg.CreateMap<LargeJobDataDto, LargeJobData>();

            // AfterMap runs after AutoMapper has filled the convention members and then overwrites
            // PartsList. Because it calls the static Mapper, the call is resolved each time a
            // parameters object is mapped, and the static Mapper must by then hold the
            // PartsListToReanalyzeDto map registered at the top of this method.
            cfg.CreateMap<ReanalyzePartsListJobParametersDto, ReanalyzePartsListJobParameters>()
                .AfterMap((dto, result) =>
                {
                    // map the inner class (parts list to reanalyze)
                    result.PartsList = Mapper.Map<PartsListToReanalyzeDto, PartsListToReanalyze>(dto.PartsList);
                });

            // Download information and the parts list import result types map by convention.
            cfg.CreateMap<DownloadInformationDto, DownloadInformation>();
            cfg.CreateMap<FailedPartsListImportResultDto, FailedPartsListImportResult>();
            cfg.CreateMap<PartsListImportSummaryDto, PartsListImportSummary>();
            cfg.CreateMap<SuccessfulPartsListImportResultDto, SuccessfulPartsListImportResult>();
        }

        /// <summary>
        /// Builds one list of history entries for one node. Each action in
        /// s.NodeHistoryActions.NodeDeviceLinkHistoryActions becomes an entry with a state taken
        /// from its text and with the node's name and name path copied in. s and
        /// s.NodeHistoryActions are dereferenced without checks. s.Node is read only inside the
        /// lambda, so it is never touched when there are no actions.
        /// </summary>
        private static List<NodeDeviceLinkHistoryActionEntryForNode> MapDevicesToNodeDeviceLinkHistoryActionEntryForNode(NodeDeviceLinkHistoryActionEntryForNodeDto s)
        {
            // EmptyListIfNull is applied to the action list before Select, so the projection runs
            // over its result rather than the raw property.
            return s.NodeHistoryActions.NodeDeviceLinkHistoryActions.EmptyListIfNull()
                .Select(ndlhaefn =>
                {
                    // The static Mapper is used here, so it must hold a map from
                    // NodeDeviceLinkHistoryActionEntryDto to
                    // NodeDeviceLinkHistoryActionEntryForNode. No such map is registered in
                    // RegisterJobParameters.
                    var item = Mapper.Map<NodeDeviceLinkHistoryActionEntryDto, NodeDeviceLinkHistoryActionEntryForNode>(ndlhaefn);
                    // The state text is converted by exact, case-sensitive comparison, and the
                    // result replaces any state the map call set. "Added" gives Added and
                    // "Deleted" gives Deleted. Every other value gives Modified, including null,
                    // an empty string or a different casing such as "added", so an unexpected
                    // value becomes Modified rather than an error.
                    item.ChangeLogChangeState = ndlhaefn.ChangeLogChangeState == "Added"
                        ? MflHistoryChangeLogState.Added
                        : (ndlhaefn.ChangeLogChangeState == "Deleted"
                            ? MflHistoryChangeLogState.Deleted
                            : MflHistoryChangeLogState.Modified);

                    // The node's name is copied onto every entry through an explicit cast to
                    // MultilanguageString, replacing what the map call left there. So with three
                    // actions for one node, all three entries carry the same NodeName and
                    // NodeNamePath.
                    item.NodeName = (MultilanguageString)s.Node.NodeName;
                    item.NodeNamePath = (MultilanguageString)s.Node.NodeNamePath;
                    // Each lambda call returns the entry it has just built, once its state and
                    // node name fields are set.
                    return item;
                }).ToList();
        }
    }
}
