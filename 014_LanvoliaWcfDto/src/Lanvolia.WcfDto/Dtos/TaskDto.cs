namespace Lanvolia.WcfDto.Dtos
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    using ProtoBuf;

    using Enums;

    /// <summary>
    /// The task DTO.
    /// </summary>
    [ProtoInclude(1, typeof(AddDeviceToMflTaskDto))]
    [ProtoInclude(2, typeof(AddDeviceToProjectTaskDto))]
    [ProtoInclude(3, typeof(DeviceTaskDto))]
    [ProtoInclude(4, typeof(QsCheckTaskDto))]
    [ProtoInclude(5, typeof(RequestDeviceTaskDto))]
    [ProtoInclude(6, typeof(RequestManufacturerTaskDto))]
    [ProtoInclude(7, typeof(RequestNodePermissionTaskDto))]
    [ProtoInclude(8, typeof(TokenTaskDto))]
    [ProtoInclude(9, typeof(PartsListNotificationTaskDto))]
    [ProtoInclude(10, typeof(InquiryTaskDto))]
    [KnownType(typeof(AddDeviceToMflTaskDto))]
    [KnownType(typeof(AddDeviceToProjectTaskDto))]
    [KnownType(typeof(DeviceTaskDto))]
    [KnownType(typeof(QsCheckTaskDto))]
    [KnownType(typeof(RequestDeviceTaskDto))]
    [KnownType(typeof(RequestManufacturerTaskDto))]
    [KnownType(typeof(RequestNodePermissionTaskDto))]
    [KnownType(typeof(InquiryTaskDto))]
    [KnownType(typeof(PartsListNotificationTaskDto))]
    [KnownType(typeof(TokenTaskDto))]
    [DataContract]
    public class TaskDto : BaseItemDto
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskDto"/> class.
        /// </summary>
        public TaskDto()
        {
            // Protobuf-net runs this constructor and adds incoming items into these collections.
            // An empty list sent over protobuf therefore arrives as an empty collection, not null.
            // DataContractSerializer does not call constructors, so after that path a collection
            // missing from the message is null.
            this.Recipients = new List<TaskRecipientDto>();
            this.AllowedTaskFunctions = new Collection<AllowedTaskFunctionEnum>();
        }

        /// <summary>
        /// Gets or sets the task type.
        /// </summary>
        [DataMember(Order = 1001)]
        public TaskTypeEnum TaskType { get; set; }

        /// <summary>
        /// Gets or sets the task status.
        /// </summary>
        [DataMember(Order = 1002)]
        public TaskStatusEnum TaskStatus { get; set; }

        /// <summary>
        /// Gets or sets the task create origin.
        /// </summary>
        [DataMember(Order = 1003)]
        public TaskCreationOriginEnum TaskCreationOrigin { get; set; }

        /// <summary>
        /// Gets or sets the allowed task functions.
        /// </summary>
        [DataMember(Order = 1004)]
        public ICollection<AllowedTaskFunctionEnum> AllowedTaskFunctions { get; set; }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        [DataMember(Order = 1005)]
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the sender user.
        /// </summary>
        [DataMember(Order = 1006)]
        public UserDto SenderUser { get; set; }

        /// <summary>
        /// Gets or sets the task recipients.
        /// </summary>
        [DataMember(Order = 1007)]
        public ICollection<TaskRecipientDto> Recipients { get; set; }

        /// <summary>
        /// Gets or sets the date created.
        /// </summary>
        [DataMember(Order = 1008)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets the date updated.
        /// </summary>
        [DataMember(Order = 1009)]
        public DateTime DateUpdated { get; set; }

        /// <summary>
        /// Gets or sets the remind at.
        /// </summary>
        [DataMember(Order = 1010)]
        public DateTime? RemindAt { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the task is unread
        /// </summary>
        [DataMember(Order = 1011)]
        public bool IsUnread { get; set; }
    }
}
