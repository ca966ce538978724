namespace Lanvolia.WcfDto.Dtos
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using ProtoBuf;

    using Enums;

    /// <summary>
    /// The node DTO.
    /// </summary>
    [Serializable]
    [DataContract]
    public class NodeDto : BaseItemDto
    {
        /// <summary>
        /// Gets or sets the parent id.
        /// </summary>
        [DataMember(Order = 1)]
        public int? ParentId { get; set; }

        /// <summary>
        /// Gets or sets the node name.
        /// </summary>
        [DataMember(Order = 2)]
        public string NodeName { get; set; }

        /// <summary>
        /// Gets or sets the node name path.
        /// </summary>
        [DataMember(Order = 3)]
        public string NodeNamePath { get; set; }

        /// <summary>
        /// Gets or sets the node chapter number.
        /// </summary>
        [DataMember(Order = 4)]
        public int? NodeChapterNumber { get; set; }

        /// <summary>
        /// Gets or sets the node chapter number path.
        /// </summary>
        [DataMember(Order = 5)]
        public string NodeChapterNumberPath { get; set; }

        /// <summary>
        /// Gets or sets the node type.
        /// </summary>
        [DataMember(Order = 6)]
        public NodeTypeEnum NodeType { get; set; }

        /// <summary>
        /// Gets or sets the node status.
        /// </summary>
        [DataMember(Order = 7)]
        public NodeStatusEnum NodeStatus { get; set; }

        /// <summary>
        /// Gets or sets the byte array.
        /// </summary>
        [DataMember(Order = 8)]
        public byte[] NodeData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is visible to all users.
        /// </summary>
        [DataMember(Order = 9)]
        public bool IsVisibleToAllUsers { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether allow add approved devices.
        /// </summary>
        [DataMember(Order = 10)]
        public bool AllowAddApprovedDevices { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether allow add request new devices.
        /// </summary>
        [DataMember(Order = 11)]
        public bool AllowAddRequestNewDevices { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the node is hidden in cad-tool
        /// </summary>
        [DataMember(Order = 12)]
        public bool IsHidden { get; set; }

        /// <summary>
        /// Gets or sets the default device property definition id.
        /// </summary>
        [DataMember(Order = 13)]
        public int? DefaultDevicePropertyDefinitionId { get; set; }

        /// <summary>
        /// Gets or sets the inherited default device property definition id.
        /// </summary>
        [DataMember(Order = 14)]
        public int? InheritedDefaultDevicePropertyDefinitionId { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        [DataMember(Order = 15)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether has node data.
        /// </summary>
        [DataMember(Order = 16)]
        public bool HasNodeData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is under contract.
        /// </summary>
        [DataMember(Order = 18)]
        public bool IsUnderContract { get; set; }

        /// <summary>
        /// Gets or sets the inherited ordered at.
        /// </summary>
        [DataMember(Order = 19)]
        public DateTime? InheritedOrderedAt { get; set; }

        /// <summary>
        /// Gets or sets the ordered at.
        /// </summary>
        [DataMember(Order = 20)]
        public DateTime? OrderedAt { get; set; }

        /// <summary>
        /// Used for MFls and Compare lists where list items can see the current multiplier. The value between is between the parent and their child.
        /// </summary>
        [DataMember(Order = 21)]
        public int MultiplierForPartsLists { get; set; }

        /// <summary>
        /// Gets or sets the node permissions for current user.
        /// </summary>
        [DataMember(Order = 22)]
        public List<NodePermissionFunctionEnum> NodePermissionsForCurrentUser { get; set; }

        /// <summary>
        /// Gets or sets the AllowAssignmentToCae status
        /// </summary>
        [DataMember(Order = 23)]
        public bool AllowAssignmentToCae { get; set; }

        /// <summary>
        /// Gets or sets the date created.
        /// </summary>
        [DataMember(Order = 24)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets the user name created.
        /// </summary>
        [DataMember(Order = 25)]
        public string UserNameCreated { get; set; }

        /// <summary>
        /// Gets or sets the date updated.
        /// </summary>
        [DataMember(Order = 26)]
        public DateTime DateUpdated { get; set; }

        /// <summary>
        /// Gets or sets the user name updated.
        /// </summary>
        [DataMember(Order = 27)]
        public string UserNameUpdated { get; set; }

        /// <summary>
        /// DataContractSerializer writes members in ascending Order, and protobuf-net uses a
        /// DataMember's Order as its field number when the class carries DataContract. A new member
        /// needs a number not yet taken in this class. Existing numbers must stay as they are, or a
        /// peer built against the earlier contract reads fields into the wrong member or drops
        /// them. Members declared here go into their own nested message under the ProtoInclude
        /// number given on BaseItemDto, so their numbers only need to be unique within this class.
        /// The inherited Id sits at 10001, clear of the ProtoInclude numbers that share the base
        /// message.
        /// </summary>
        [DataMember(Order = 28)]
        public string EquipmentNumber { get; set; }
    }
}
