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
        private static void RegisterJobParameters()
        {
            // register sub-classes for mappings
            Mapper.CreateMap<PartsListToReanalyzeDto, PartsListToReanalyze>();

            // job parameters
            Mapper.CreateMap<CatalogArticleExcelImportJobParametersDto, CatalogArticleExcelImportJobParameters>();
            Mapper.CreateMap<PartsListCadImportJobParametersDto, PartsListCadImportJobParameters>();
            Mapper.CreateMap<PartsListExcelImportJobParametersDto, PartsListExcelImportJobParameters>();
            Mapper.CreateMap<PartsListItemsPerNodeAnalyzerExportJobParametersDto, PartsListItemsPerNodeAnalyzerExportJobParameters>();
            Mapper.CreateMap<ReanalyzeMultiplePartsListsJobParametersDto, ReanalyzeMultiplePartsListsJobParameters>();
            Mapper.CreateMap<ReanalyzePartsListJobParametersDto, ReanalyzePartsListJobParameters>();
            Mapper.CreateMap<PartsListStatusReportExportJobParametersDto, PartsListStatusReportExportJobParameters>();
            Mapper.CreateMap<UsedDevicesReportJobParametersDto, UsedDevicesReportJobParameters>();
            Mapper.CreateMap<NumberOfPartsListsReportJobParametersDto, NumberOfPartsListsReportJobParameters>();
            Mapper.CreateMap<NoChapterLinkReportJobParametersDto, NoChapterLinkReportJobParameters>();
            Mapper.CreateMap<NoProjectOrMflApprovalReportJobParametersDto, NoProjectOrMflApprovalReportJobParameters>();
            Mapper.CreateMap<NumberOfApprovalsReportJobParametersDto, NumberOfApprovalsReportJobParameters>();
            Mapper.CreateMap<MflAndSpecialApprovalsReportJobParametersDto, MflAndSpecialApprovalsReportJobParameters>();
            Mapper.CreateMap<MissingDocumentsReportJobParametersDto, MissingDocumentsReportJobParameters>();
            Mapper.CreateMap<DuplicateDevicesReportJobParametersDto, DuplicateDevicesReportJobParameters>();
            Mapper.CreateMap<LockedDevicesReportJobParametersDto, LockedDevicesReportJobParameters>();
            Mapper.CreateMap<MflApprovalHistoryReportJobParametersDto, MflApprovalHistoryReportJobParameters>();
            Mapper.CreateMap<RequestForNewDeviceReportJobParametersDto, RequestForNewDeviceReportJobParameters>();
            Mapper.CreateMap<PartsListItemsReportJobParametersDto, PartsListItemsReportJobParameters>();

            // job results
            Mapper.CreateMap<CatalogArticleExcelImportJobResultDto, CatalogArticleExcelImportJobResult>();
            Mapper.CreateMap<PartsListExcelImportJobResultDto, PartsListExcelImportJobResult>();
            Mapper.CreateMap<PartsListItemsPerNodeAnalyzerExportJobResultDto, PartsListItemsPerNodeAnalyzerExportJobResult>();
            Mapper.CreateMap<PartsListStatusReportExportJobResultDto, PartsListStatusReportExportJobResult>();
            Mapper.CreateMap<PartsListCadImportJobResultDto, PartsListCadImportJobResult>();
            Mapper.CreateMap<NoJobResultDto, NoJobResult>();
            Mapper.CreateMap<UsedDevicesReportJobResultDto, UsedDevicesReportJobResult>();
            Mapper.CreateMap<NumberOfPartsListsReportJobResultDto, NumberOfPartsListsReportJobResult>();
            Mapper.CreateMap<NoChapterLinkReportJobResultDto, NoChapterLinkReportJobResult>();
            Mapper.CreateMap<NoProjectOrMflApprovalReportJobResultDto, NoProjectOrMflApprovalReportJobResult>();
            Mapper.CreateMap<NumberOfApprovalsReportJobResultDto, NumberOfApprovalsReportJobResult>();
            Mapper.CreateMap<MflAndSpecialApprovalsReportJobResultDto, MflAndSpecialApprovalsReportJobResult>();
            Mapper.CreateMap<MissingDocumentsReportJobResultDto, MissingDocumentsReportJobResult>();
            Mapper.CreateMap<DuplicateDevicesReportJobResultDto, DuplicateDevicesReportJobResult>();
            Mapper.CreateMap<LockedDevicesReportJobResultDto, LockedDevicesReportJobResult>();
            Mapper.CreateMap<MflApprovalHistoryReportJobResultDto, MflApprovalHistoryReportJobResult>();
            Mapper.CreateMap<RequestForNewDeviceReportJobResultDto, RequestForNewDeviceReportJobResult>();
            Mapper.CreateMap<PartsListItemsReportJobResultDto, PartsListItemsReportJobResult>();

            // report larg job data content
            Mapper.CreateMap<LargeJobDataContentDto, LargeJobDataContent>();
            Mapper.CreateMap<DuplicateDevicesReportLargeJobDataContentDto, DuplicateDevicesReportLargeJobDataContent>();
            Mapper.CreateMap<LockedDevicesReportLargeJobDataContentDto, LockedDevicesReportLargeJobDataContent>();
            Mapper.CreateMap<MflAndSpecialApprovalsReportLargeJobDataContentDto, MflAndSpecialApprovalsReportLargeJobDataContent>();
            Mapper.CreateMap<NoChapterLinkReportLargeJobDataContentDto, NoChapterLinkReportLargeJobDataContent>();
            Mapper.CreateMap<NoProjectOrMflApprovalReportLargeJobDataContentDto, NoProjectOrMflApprovalReportLargeJobDataContent>();
            Mapper.CreateMap<NumberOfApprovalsReportLargeJobDataContentDto, NumberOfApprovalsReportLargeJobDataContent>();
            Mapper.CreateMap<NumberOfPartsListsReportLargeJobDataContentDto, NumberOfPartsListsReportLargeJobDataContent>();
            Mapper.CreateMap<PartsListItemsReportLargeJobDataContentDto, PartsListItemsReportLargeJobDataContent>();
            Mapper.CreateMap<RequestForNewDeviceReportLargeJobDataContentDto, RequestForNewDeviceReportLargeJobDataContent>();
            Mapper.CreateMap<UsedDevicesReportLargeJobDataContentDto, UsedDevicesReportLargeJobDataContent>();
            Mapper.CreateMap<MissingDocumentsReportLargeJobDataContentDto, MissingDocumentsReportLargeJobDataContent>()
                .ForMember(dest => dest.ApprovedDevicesAnalyzerInformation, m => m.Ignore());
            Mapper.CreateMap<MflApprovalHistoryReportLargeJobDataContentDto, MflApprovalHistoryReportLargeJobDataContent>()
                .ForMember(dest => dest.NodeDeviceLinkHistoryActionsForNodes, m => m.Ignore());

            // polymorphic mappings for job-classes (inheritance)
            Mapper.CreateMap<JobParametersDto, JobParameters>()
                .Include<CatalogArticleExcelImportJobParametersDto, CatalogArticleExcelImportJobParameters>()
                .Include<PartsListCadImportJobParametersDto, PartsListCadImportJobParameters>()
                .Include<PartsListExcelImportJobParametersDto, PartsListExcelImportJobParameters>()
                .Include<PartsListItemsPerNodeAnalyzerExportJobParametersDto, PartsListItemsPerNodeAnalyzerExportJobParameters>()
                .Include<ReanalyzeMultiplePartsListsJobParametersDto, ReanalyzeMultiplePartsListsJobParameters>()
                .Include<ReanalyzePartsListJobParametersDto, ReanalyzePartsListJobParameters>()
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

            Mapper.CreateMap<JobResultDto, JobResult>()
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

            Mapper.CreateMap<LargeJobDataContentDto, LargeJobDataContent>()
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
            Mapper.CreateMap<JobDto, Job>();
            Mapper.CreateMap<JobDetailsDto, JobDetails>();
            Mapper.CreateMap<PartsListToImportInCadDto, PartsListToImportInCad>();
            Mapper.CreateMap<LargeJobDataDto, LargeJobData>();

            Mapper.CreateMap<ReanalyzePartsListJobParametersDto, ReanalyzePartsListJobParameters>()
                .AfterMap((dto, result) =>
                {
                    // map the inner class (parts list to reanalyze)
                    result.PartsList = Mapper.Map<PartsListToReanalyzeDto, PartsListToReanalyze>(dto.PartsList);
                });

            Mapper.CreateMap<DownloadInformationDto, DownloadInformation>();
            Mapper.CreateMap<FailedPartsListImportResultDto, FailedPartsListImportResult>();
            Mapper.CreateMap<PartsListImportSummaryDto, PartsListImportSummary>();
            Mapper.CreateMap<SuccessfulPartsListImportResultDto, SuccessfulPartsListImportResult>();
        }

        private static List<NodeDeviceLinkHistoryActionEntryForNode> MapDevicesToNodeDeviceLinkHistoryActionEntryForNode(NodeDeviceLinkHistoryActionEntryForNodeDto s)
        {
            return s.NodeHistoryActions.NodeDeviceLinkHistoryActions.EmptyListIfNull()
                .Select(ndlhaefn =>
                {
                    var item = Mapper.Map<NodeDeviceLinkHistoryActionEntryDto, NodeDeviceLinkHistoryActionEntryForNode>(ndlhaefn);
                    item.ChangeLogChangeState = ndlhaefn.ChangeLogChangeState == "Added"
                        ? MflHistoryChangeLogState.Added
                        : (ndlhaefn.ChangeLogChangeState == "Deleted"
                            ? MflHistoryChangeLogState.Deleted
                            : MflHistoryChangeLogState.Updated);

                    item.NodeName = (MultilanguageString)s.Node.NodeName;
                    item.NodeNamePath = (MultilanguageString)s.Node.NodeNamePath;
                    return item;
                }).ToList();
        }
    }
}
