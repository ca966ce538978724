using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
    /// <summary>
    /// The data transfer object to request the task creation.
    /// </summary>
    [DataContract]
    [ProtoBuf.ProtoInclude(1, typeof(CreateNodePermissionTaskRequestDto))]
    [KnownType(typeof(CreateNodePermissionTaskRequestDto))]
    [ProtoBuf.ProtoInclude(2, typeof(CreateNodeTaskRequestDto))]
    [KnownType(typeof(CreateNodeTaskRequestDto))]
    [ProtoBuf.ProtoInclude(3, typeof(CreateQsTaskRequestDto))]
    [KnownType(typeof(CreateQsTaskRequestDto))]
    [ProtoBuf.ProtoInclude(4, typeof(CreateRequestDeviceTaskRequestDto))]
    [KnownType(typeof(CreateRequestDeviceTaskRequestDto))]
    [ProtoBuf.ProtoInclude(5, typeof(CreateRequestManufacturerTaskRequestDto))]
    [KnownType(typeof(CreateRequestManufacturerTaskRequestDto))]
    [ProtoBuf.ProtoInclude(6, typeof(CreateDeviceTaskRequestDto))]
    [KnownType(typeof(CreateDeviceTaskRequestDto))]
    [ProtoBuf.ProtoInclude(7, typeof(CreateTokenTaskRequestDto))]
    [KnownType(typeof(CreateTokenTaskRequestDto))]
    [ProtoBuf.ProtoInclude(8, typeof(CreatePartsListNotificationTaskRequestDto))]
    [KnownType(typeof(CreatePartsListNotificationTaskRequestDto))]
    [ProtoBuf.ProtoInclude(9, typeof(CreateInquiryTaskRequestDto))]
    [KnownType(typeof(CreateInquiryTaskRequestDto))]
    public class CreateTaskRequestDto : RequestDto
    {
        #region Public Properties
        
        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>The comment.</value>
        [DataMember(Order = 1001)]
        public string Comment { get; set; }

        #endregion Public Properties
    }
}
