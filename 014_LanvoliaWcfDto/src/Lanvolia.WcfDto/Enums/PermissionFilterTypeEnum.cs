namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The enum PermissionFilterTypeEnum.
    /// </summary>
    [DataContract]
    public enum PermissionFilterTypeEnum
    {
        /// <summary>
        /// The searching the whole node structure upwards.
        /// </summary>
        [EnumMember]
        SearchWholeTreeUpwards = 0,

        /// <summary>
        /// The search upwards until first node occurrence
        /// </summary>
        [EnumMember]
        SearchUpwardsUntilFirstOccurrence = 1,
        
        /// <summary>
        /// The searching the whole node structure downwards.
        /// </summary>
        [EnumMember]
        SearchWholeTreeDownwards = 2,

        /// <summary>
        /// The search only element.
        /// </summary>
        [EnumMember]
        SearchOnlyDirectAtElement = 3,
    }
}
