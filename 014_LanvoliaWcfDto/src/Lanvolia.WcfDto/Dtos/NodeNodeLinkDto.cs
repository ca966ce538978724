namespace Lanvolia.WcfDto.Dtos
{
    using System;
    using System.Runtime.Serialization;

    using Enums;

    /// <summary>
    /// The node node link DTO.
    /// </summary>
    [DataContract]
    public class NodeNodeLinkDto : BaseItemDto
    {
        /// <summary>
        /// Gets or sets the link status.
        /// </summary>
        [DataMember(Order = 1)]
        public NodeNodeLinkStatusEnum LinkStatus { get; set; }

        /// <summary>
        /// Gets or sets the link type.
        /// </summary>
        [DataMember(Order = 2)]
        public NodeNodeLinkTypeEnum LinkType { get; set; }

        /// <summary>
        /// Gets or sets the source node id.
        /// </summary>
        [DataMember(Order = 3)]
        public int SourceNodeId { get; set; }

        /// <summary>
        /// Gets or sets the source node name.
        /// </summary>
        [DataMember(Order = 4)]
        public string SourceNodeName { get; set; }

        /// <summary>
        /// Gets or sets the source node path.
        /// </summary>
        [DataMember(Order = 5)]
        public string SourceNodePath { get; set; }

        /// <summary>
        /// Gets or sets the target node id.
        /// </summary>
        [DataMember(Order = 6)]
        public int TargetNodeId { get; set; }

        /// <summary>
        /// Gets or sets the target node name.
        /// </summary>
        [DataMember(Order = 7)]
        public string TargetNodeName { get; set; }

        /// <summary>
        /// Gets or sets the target node path.
        /// </summary>
        [DataMember(Order = 8)]
        public string TargetNodePath { get; set; }

        /// <summary>
        /// Gets or sets the date created.
        /// </summary>
        [DataMember(Order = 9)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets the date updated.
        /// </summary>
        [DataMember(Order = 10)]
        public DateTime DateUpdated { get; set; }

        /// <summary>
        /// Gets or sets the user name created.
        /// </summary>
        [DataMember(Order = 11)]
        public string UserNameCreated { get; set; }

        /// <summary>
        /// Gets or sets the user name updated.
        /// </summary>
        [DataMember(Order = 12)]
        public string UserNameUpdated { get; set; }
    }
}
