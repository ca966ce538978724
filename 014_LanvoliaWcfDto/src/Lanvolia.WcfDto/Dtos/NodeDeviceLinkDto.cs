namespace Lanvolia.WcfDto.Dtos
{
    using System;
    using System.Runtime.Serialization;

    using ProtoBuf;

    using Enums;

    /// <summary>
    /// The node device link DTO.
    /// </summary>
    [Serializable]
    [DataContract]
    public class NodeDeviceLinkDto : BaseItemDto
    {
        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        [DataMember(Order = 1)]
        public int DeviceId { get; set; }

        /// <summary>
        /// Gets or sets the link type.
        /// </summary>
        [DataMember(Order = 3)]
        public NodeDeviceLinkTypeEnum LinkType { get; set; }

        /// <summary>
        /// Gets or sets the node id.
        /// </summary>
        [DataMember(Order = 2)]
        public int NodeId { get; set; }
    }
}
