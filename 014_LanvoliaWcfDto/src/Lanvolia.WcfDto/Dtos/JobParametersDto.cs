/*
 * Declares the empty root of the job parameter hierarchy, so a job can carry any of twenty
 * parameter shapes through one base-typed member such as JobDetailsDto.Parameters. Each subtype is
 * registered twice. ProtoInclude gives it a numeric tag that protobuf-net writes to mark which
 * subtype follows. KnownType lets DataContractSerializer accept the subtype where the declared
 * type is JobParametersDto.
 */
using Lanvolia.WcfDto.Enums;
using ProtoBuf;
using ProtoBuf.Serializers;
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    // The ProtoInclude tags 1 to 20 are part of the wire format. Renumbering or reusing one makes
    // previously serialized data decode as the wrong subtype. A new parameter class takes the next
    // free tag, 21, and needs both attributes, because a subtype listed under only one of them
    // works with that serializer and fails with the other. The base declares no members, so these
    // tags cannot clash with its own field numbers.
    [DataContract]
    [Serializable]
    [ProtoInclude(1, typeof(ReanalyzePartsListJobParametersDto))]
    [KnownType(typeof(ReanalyzePartsListJobParametersDto))]
    [ProtoInclude(2, typeof(ReanalyzeMultiplePartsListsJobParametersDto))]
    [KnownType(typeof(ReanalyzeMultiplePartsListsJobParametersDto))]
    [ProtoInclude(3, typeof(PartsListItemsPerNodeAnalyzerExportJobParametersDto))]
    [KnownType(typeof(PartsListItemsPerNodeAnalyzerExportJobParametersDto))]
    [ProtoInclude(4, typeof(PartsListExcelImportJobParametersDto))]
    [KnownType(typeof(PartsListExcelImportJobParametersDto))]
    [ProtoInclude(5, typeof(PartsListCadImportJobParametersDto))]
    [KnownType(typeof(PartsListCadImportJobParametersDto))]
    [ProtoInclude(6, typeof(CatalogArticleExcelImportJobParametersDto))]
    [KnownType(typeof(CatalogArticleExcelImportJobParametersDto))]
    [ProtoInclude(7, typeof(PartsListStatusReportExportJobParametersDto))]
    [KnownType(typeof(PartsListStatusReportExportJobParametersDto))]
    [ProtoInclude(8, typeof(UsedDevicesReportJobParametersDto))]
    [KnownType(typeof(UsedDevicesReportJobParametersDto))]
    [ProtoInclude(9, typeof(NumberOfPartsListsReportJobParametersDto))]
    [KnownType(typeof(NumberOfPartsListsReportJobParametersDto))]
    [ProtoInclude(10, typeof(NoChapterLinkReportJobParametersDto))]
    [KnownType(typeof(NoChapterLinkReportJobParametersDto))]
    [ProtoInclude(11, typeof(NoProjectOrMflApprovalReportJobParametersDto))]
    [KnownType(typeof(NoProjectOrMflApprovalReportJobParametersDto))]
    [ProtoInclude(12, typeof(NumberOfApprovalsReportJobParametersDto))]
    [KnownType(typeof(NumberOfApprovalsReportJobParametersDto))]
    [ProtoInclude(13, typeof(MflAndSpecialApprovalsReportJobParametersDto))]
    [KnownType(typeof(MflAndSpecialApprovalsReportJobParametersDto))]
    [ProtoInclude(14, typeof(MissingDocumentsReportJobParametersDto))]
    [KnownType(typeof(MissingDocumentsReportJobParametersDto))]
    [ProtoInclude(15, typeof(DuplicateDevicesReportJobParametersDto))]
    [KnownType(typeof(DuplicateDevicesReportJobParametersDto))]
    [ProtoInclude(16, typeof(LockedDevicesReportJobParametersDto))]
    [KnownType(typeof(LockedDevicesReportJobParametersDto))]
    [ProtoInclude(17, typeof(MflApprovalHistoryReportJobParametersDto))]
    [KnownType(typeof(MflApprovalHistoryReportJobParametersDto))]
    [ProtoInclude(18, typeof(RequestForNewDeviceReportJobParametersDto))]
    [KnownType(typeof(RequestForNewDeviceReportJobParametersDto))]
    [ProtoInclude(19, typeof(PartsListItemsReportJobParametersDto))]
    [KnownType(typeof(PartsListItemsReportJobParametersDto))]
    [ProtoInclude(20, typeof(ConsolidateApprovalTasksJobParametersDto))]
    [KnownType(typeof(ConsolidateApprovalTasksJobParametersDto))]
    public class JobParametersDto
    {
    }
}
