using ProtoBuf;
using ProtoBuf.Serializers;
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    [ProtoInclude(1, typeof(UsedDevicesReportLargeJobDataContentDto))]
    [ProtoInclude(2, typeof(NumberOfPartsListsReportLargeJobDataContentDto))]
    [ProtoInclude(3, typeof(NoChapterLinkReportLargeJobDataContentDto))]
    [ProtoInclude(4, typeof(NoProjectOrMflApprovalReportLargeJobDataContentDto))]
    [ProtoInclude(5, typeof(NumberOfApprovalsReportLargeJobDataContentDto))]
    [ProtoInclude(6, typeof(MflAndSpecialApprovalsReportLargeJobDataContentDto))]
    [ProtoInclude(7, typeof(MissingDocumentsReportLargeJobDataContentDto))]
    [ProtoInclude(8, typeof(DuplicateDevicesReportLargeJobDataContentDto))]
    [ProtoInclude(9, typeof(LockedDevicesReportLargeJobDataContentDto))]
    [ProtoInclude(10, typeof(MflApprovalHistoryReportLargeJobDataContentDto))]
    [ProtoInclude(11, typeof(RequestForNewDeviceReportLargeJobDataContentDto))]
    [ProtoInclude(12, typeof(PartsListItemsReportLargeJobDataContentDto))]
    public class LargeJobDataContentDto
    {
    }
}
