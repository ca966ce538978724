using ProtoBuf;
using ProtoBuf.Serializers;
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    [ProtoInclude(1, typeof(NoJobResultDto))]
    [ProtoInclude(2, typeof(CatalogArticleExcelImportJobResultDto))]
    [ProtoInclude(3, typeof(PartsListExcelImportJobResultDto))]
    [ProtoInclude(4, typeof(PartsListItemsPerNodeAnalyzerExportJobResultDto))]
    [ProtoInclude(5, typeof(PartsListStatusReportExportJobResultDto))]
    [ProtoInclude(6, typeof(PartsListCadImportJobResultDto))]
    [ProtoInclude(7, typeof(UsedDevicesReportJobResultDto))]
    [ProtoInclude(8, typeof(NumberOfPartsListsReportJobResultDto))]
    [ProtoInclude(9, typeof(NoChapterLinkReportJobResultDto))]
    [ProtoInclude(10, typeof(NoProjectOrMflApprovalReportJobResultDto))]
    [ProtoInclude(11, typeof(NumberOfApprovalsReportJobResultDto))]
    [ProtoInclude(12, typeof(MflAndSpecialApprovalsReportJobResultDto))]
    [ProtoInclude(13, typeof(MissingDocumentsReportJobResultDto))]
    [ProtoInclude(14, typeof(DuplicateDevicesReportJobResultDto))]
    [ProtoInclude(15, typeof(LockedDevicesReportJobResultDto))]
    [ProtoInclude(16, typeof(MflApprovalHistoryReportJobResultDto))]
    [ProtoInclude(17, typeof(RequestForNewDeviceReportJobResultDto))]
    [ProtoInclude(18, typeof(PartsListItemsReportJobResultDto))]
    public class JobResultDto
    {
    }
}
