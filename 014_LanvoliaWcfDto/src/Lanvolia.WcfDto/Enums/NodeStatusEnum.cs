namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The enum NodeStatusEnum.
    /// </summary>
    [DataContract]
    public enum NodeStatusEnum
    {
        /// <summary>
        /// The undefined.
        /// </summary>
        [EnumMember]
        Undefined = 0,

        /// <summary>
        /// The planning.
        /// </summary>
        [EnumMember]
        Planning = 1,

        /// <summary>
        /// The approved.
        /// </summary>
        [EnumMember]
        Approved = 2,

        /// <summary>
        /// The archived.
        /// </summary>
        [EnumMember]
        Archived = 3,

        /// <summary>
        /// The only with special permit.
        /// </summary>
        [EnumMember]
        OnlyWithSpecialPermit = 4
    }
}
