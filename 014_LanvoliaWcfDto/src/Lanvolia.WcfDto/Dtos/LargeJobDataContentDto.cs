/*
 * Declares the empty root for report payloads, with one subtype per report kind holding that
 * report's rows. The registrations let protobuf-net and DataContractSerializer read and write a
 * concrete payload wherever the declared type is LargeJobDataContentDto.
 */
using ProtoBuf;
using ProtoBuf.Serializers;
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    // Tags 1 to 12 mark the subtype in protobuf-net output and must not be renumbered once data
    // has been written. A new report payload takes tag 13 together with a matching KnownType;
    // leaving out either one means one of the two serializers cannot handle it.
    [Serializable]
    [DataContract]
    [ProtoInclude(1, typeof(UsedDevicesReportLargeJobDataContentDto))]
    [KnownType(typeof(UsedDevicesReportLargeJobDataContentDto))]
    [ProtoInclude(2, typeof(NumberOfPartsListsReportLargeJobDataContentDto))]
    [KnownType(typeof(NumberOfPartsListsReportLargeJobDataContentDto))]
    [ProtoInclude(3, typeof(NoChapterLinkReportLargeJobDataContentDto))]
    [KnownType(typeof(NoChapterLinkReportLargeJobDataContentDto))]
    [ProtoInclude(4, typeof(NoProjectOrMflApprovalReportLargeJobDataContentDto))]
    [KnownType(typeof(NoProjectOrMflApprovalReportLargeJobDataContentDto))]
    [ProtoInclude(5, typeof(NumberOfApprovalsReportLargeJobDataContentDto))]
    [KnownType(typeof(NumberOfApprovalsReportLargeJobDataContentDto))]
    [ProtoInclude(6, typeof(MflAndSpecialApprovalsReportLargeJobDataContentDto))]
    [KnownType(typeof(MflAndSpecialApprovalsReportLargeJobDataContentDto))]
    [ProtoInclude(7, typeof(MissingDocumentsReportLargeJobDataContentDto))]
    [KnownType(typeof(MissingDocumentsReportLargeJobDataContentDto))]
    [ProtoInclude(8, typeof(DuplicateDevicesReportLargeJobDataContentDto))]
    [KnownType(typeof(DuplicateDevicesReportLargeJobDataContentDto))]
    [ProtoInclude(9, typeof(LockedDevicesReportLargeJobDataContentDto))]
    [KnownType(typeof(LockedDevicesReportLargeJobDataContentDto))]
    [ProtoInclude(10, typeof(MflApprovalHistoryReportLargeJobDataContentDto))]
    [KnownType(typeof(MflApprovalHistoryReportLargeJobDataContentDto))]
    [ProtoInclude(11, typeof(RequestForNewDeviceReportLargeJobDataContentDto))]
    [KnownType(typeof(RequestForNewDeviceReportLargeJobDataContentDto))]
    [ProtoInclude(12, typeof(PartsListItemsReportLargeJobDataContentDto))]
    [KnownType(typeof(PartsListItemsReportLargeJobDataContentDto))]
    public class LargeJobDataContentDto
    {
    }
}
