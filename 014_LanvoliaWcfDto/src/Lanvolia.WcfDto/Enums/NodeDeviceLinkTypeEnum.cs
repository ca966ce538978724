namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The enum NodeDeviceLinkTypeEnum.
    /// </summary>
    [DataContract]
    public enum NodeDeviceLinkTypeEnum
    {
        /// <summary>
        /// The undefined.
        /// </summary>
        [EnumMember]
        Undefined = 0,

        /// <summary>
        /// The mfl link.
        /// </summary>
        [EnumMember]
        MflLink = 1,

        /// <summary>
        /// The chapter link
        /// </summary>
        [EnumMember]
        ChapterLink = 2,

        /// <summary>
        /// The special approved.
        /// </summary>
        [EnumMember]
        SpecialApproved = 3
    }
}
