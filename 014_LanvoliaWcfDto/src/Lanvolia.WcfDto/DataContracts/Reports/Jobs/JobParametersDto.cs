using Lanvolia.WcfDto.Enums;
using ProtoBuf;
using ProtoBuf.Serializers;
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    [ProtoInclude(1, typeof(ReanalyzePartsListJobParametersDto))]
    [ProtoInclude(2, typeof(ReanalyzeMultiplePartsListsJobParametersDto))]
    [ProtoInclude(3, typeof(PartsListItemsPerNodeAnalyzerExportJobParametersDto))]
    [ProtoInclude(4, typeof(PartsListExcelImportJobParametersDto))]
    [ProtoInclude(5, typeof(PartsListCadImportJobParametersDto))]
    [ProtoInclude(6, typeof(CatalogArticleExcelImportJobParametersDto))]
    [ProtoInclude(7, typeof(PartsListStatusReportExportJobParametersDto))]
    [ProtoInclude(8, typeof(UsedDevicesReportJobParametersDto))]
    [ProtoInclude(9, typeof(NumberOfPartsListsReportJobParametersDto))]
    [ProtoInclude(10, typeof(NoChapterLinkReportJobParametersDto))]
    [ProtoInclude(11, typeof(NoProjectOrMflApprovalReportJobParametersDto))]
    [ProtoInclude(12, typeof(NumberOfApprovalsReportJobParametersDto))]
    [ProtoInclude(13, typeof(MflAndSpecialApprovalsReportJobParametersDto))]
    [ProtoInclude(14, typeof(MissingDocumentsReportJobParametersDto))]
    [ProtoInclude(15, typeof(DuplicateDevicesReportJobParametersDto))]
    [ProtoInclude(16, typeof(LockedDevicesReportJobParametersDto))]
    [ProtoInclude(17, typeof(MflApprovalHistoryReportJobParametersDto))]
    [ProtoInclude(18, typeof(RequestForNewDeviceReportJobParametersDto))]
    [ProtoInclude(19, typeof(PartsListItemsReportJobParametersDto))]
    [ProtoInclude(20, typeof(ConsolidateApprovalTasksJobParametersDto))]
    public class JobParametersDto
    {
    }
}
