namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The enum PermissionActionEnum.
    /// </summary>
    [DataContract]
    public enum PermissionActionEnum
    {
        /// <summary>
        /// The create.
        /// </summary>
        [EnumMember]
        Create = 0,

        /// <summary>
        /// The delete.
        /// </summary>
        [EnumMember]
        Delete = 1
    }
}
