using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
    /// <summary>
    /// Base class of all request data transfer objects.
    /// </summary>
    [DataContract]
    [ProtoBuf.ProtoInclude(1, typeof(TaskFilterRequestDto))]
    [ProtoBuf.ProtoInclude(2, typeof(UpdateTaskRequestDto))]
    [ProtoBuf.ProtoInclude(3, typeof(LoginRequestDto))]
    [ProtoBuf.ProtoInclude(4, typeof(SaveComposedDeviceRequestDto))]
    [ProtoBuf.ProtoInclude(5, typeof(CreateTaskRequestDto))]
    [ProtoBuf.ProtoInclude(6, typeof(RuplanExportRequestDto))]
    [ProtoBuf.ProtoInclude(7, typeof(SendMailRequestDto))]
    [ProtoBuf.ProtoInclude(8, typeof(SetPermissionRequestDto))]
    [ProtoBuf.ProtoInclude(9, typeof(CreateTokenRequestDto))]
    [ProtoBuf.ProtoInclude(10, typeof(DeviceRequestDto))]
    [ProtoBuf.ProtoInclude(11, typeof(LogbookEntityTypeDefaultPermissionRequestDto))]
    [ProtoBuf.ProtoInclude(12, typeof(NodeRequestDto))]
    [ProtoBuf.ProtoInclude(13, typeof(SaveUniversalApprovalRequestDto))]
    public class RequestDto
    {
    }
}
