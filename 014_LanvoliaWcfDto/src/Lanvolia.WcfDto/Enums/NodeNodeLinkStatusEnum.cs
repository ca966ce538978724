namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The enum NodeNodeLinkStatusEnum.
    /// </summary>
    [DataContract]
    public enum NodeNodeLinkStatusEnum
    {
        /// <summary>
        /// The undefined.
        /// </summary>
        [EnumMember]
        Undefined = 0,

        /// <summary>
        /// The mfl link additive.
        /// </summary>
        [EnumMember]
        MflLinkAdditive = 11,

        /// <summary>
        /// The mfl link replace.
        /// </summary>
        [EnumMember]
        MflLinkReplace = 12
    }
}
