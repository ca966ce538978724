/*
 * Declares the empty root of the job result hierarchy used by JobDetailsDto.Result, registering
 * eighteen concrete results for both serializers. NoJobResultDto, tag 1, gives jobs that produce
 * nothing a concrete result to send. Most report jobs return a subtype holding only a
 * LargeJobDataDto token.
 */
using ProtoBuf;
using ProtoBuf.Serializers;
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    // Each attribute pair binds a result type to a protobuf-net tag and a DataContractSerializer
    // known type. Tags 1 to 18 identify the subtype on the wire and must stay fixed, so an added
    // result takes tag 19 plus both attributes. These tags belong to this hierarchy alone, so
    // numbers that repeat those on JobParametersDto do not conflict.
    [DataContract]
    [Serializable]
    [ProtoInclude(1, typeof(NoJobResultDto))]
    [KnownType(typeof(NoJobResultDto))]
    [ProtoInclude(2, typeof(CatalogArticleExcelImportJobResultDto))]
    [KnownType(typeof(CatalogArticleExcelImportJobResultDto))]
    [ProtoInclude(3, typeof(PartsListExcelImportJobResultDto))]
    [KnownType(typeof(PartsListExcelImportJobResultDto))]
    [ProtoInclude(4, typeof(PartsListItemsPerNodeAnalyzerExportJobResultDto))]
    [KnownType(typeof(PartsListItemsPerNodeAnalyzerExportJobResultDto))]
    [ProtoInclude(5, typeof(PartsListStatusReportExportJobResultDto))]
    [KnownType(typeof(PartsListStatusReportExportJobResultDto))]
    [ProtoInclude(6, typeof(PartsListCadImportJobResultDto))]
    [KnownType(typeof(PartsListCadImportJobResultDto))]
    [ProtoInclude(7, typeof(UsedDevicesReportJobResultDto))]
    [KnownType(typeof(UsedDevicesReportJobResultDto))]
    [ProtoInclude(8, typeof(NumberOfPartsListsReportJobResultDto))]
    [KnownType(typeof(NumberOfPartsListsReportJobResultDto))]
    [ProtoInclude(9, typeof(NoChapterLinkReportJobResultDto))]
    [KnownType(typeof(NoChapterLinkReportJobResultDto))]
    [ProtoInclude(10, typeof(NoProjectOrMflApprovalReportJobResultDto))]
    [KnownType(typeof(NoProjectOrMflApprovalReportJobResultDto))]
    [ProtoInclude(11, typeof(NumberOfApprovalsReportJobResultDto))]
    [KnownType(typeof(NumberOfApprovalsReportJobResultDto))]
    [ProtoInclude(12, typeof(MflAndSpecialApprovalsReportJobResultDto))]
    [KnownType(typeof(MflAndSpecialApprovalsReportJobResultDto))]
    [ProtoInclude(13, typeof(MissingDocumentsReportJobResultDto))]
    [KnownType(typeof(MissingDocumentsReportJobResultDto))]
    [ProtoInclude(14, typeof(DuplicateDevicesReportJobResultDto))]
    [KnownType(typeof(DuplicateDevicesReportJobResultDto))]
    [ProtoInclude(15, typeof(LockedDevicesReportJobResultDto))]
    [KnownType(typeof(LockedDevicesReportJobResultDto))]
    [ProtoInclude(16, typeof(MflApprovalHistoryReportJobResultDto))]
    [KnownType(typeof(MflApprovalHistoryReportJobResultDto))]
    [ProtoInclude(17, typeof(RequestForNewDeviceReportJobResultDto))]
    [KnownType(typeof(RequestForNewDeviceReportJobResultDto))]
    [ProtoInclude(18, typeof(PartsListItemsReportJobResultDto))]
    [KnownType(typeof(PartsListItemsReportJobResultDto))]
    public class JobResultDto
    {
    }
}
