namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The enum NodeNodeLinkTypeEnum.
    /// </summary>
    [DataContract]
    public enum NodeNodeLinkTypeEnum
    {
        /// <summary>
        /// The undefined.
        /// </summary>
        [EnumMember]
        Undefined = 0,

        /// <summary>
        /// The MFL links.
        /// </summary>
        [EnumMember]
        ProjectMfl = 10
    }
}
