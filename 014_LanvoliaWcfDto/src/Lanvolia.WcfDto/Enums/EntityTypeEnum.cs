using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Enums
{
    /// <summary>
    /// Enum of simple entity Types which can be returned.
    /// </summary>
    [DataContract]
    public enum EntityTypeEnum
    {
        /// <summary>
        /// The undefined value.
        /// </summary>
        [EnumMember]
        Undefined,

        /// <summary>
        /// The user type.
        /// </summary>
        [EnumMember]
        User,

        /// <summary>
        /// The node type.
        /// </summary>
        [EnumMember]
        Node,

        /// <summary>
        /// The manufacturer type.
        /// </summary>
        [EnumMember]
        Manufacturer,

        /// <summary>
        /// The device type.
        /// </summary>
        [EnumMember]
        Device,

        /// <summary>
        /// The user group type.
        /// </summary>
        [EnumMember]
        UserGroup,

        /// <summary>
        /// The manufacturer group type.
        /// </summary>
        [EnumMember]
        ManufacturerGroup
    }
}
