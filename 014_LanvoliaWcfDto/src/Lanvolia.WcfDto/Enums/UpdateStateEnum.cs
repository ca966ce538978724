namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The enum UpdateStateEnum.
    /// </summary>
    [DataContract]
    public enum UpdateStateEnum
    {
        /// <summary>
        /// The undefined.
        /// </summary>
        [EnumMember]
        Undefined = 0,

        /// <summary>
        /// The add.
        /// </summary>
        [EnumMember]
        Add = 1,

        /// <summary>
        /// The delete.
        /// </summary>
        [EnumMember]
        Delete = 2,

        /// <summary>
        /// The update.
        /// </summary>
        [EnumMember]
        Update = 3,
        
        /// <summary>
        /// The unchanged.
        /// </summary>
        [EnumMember]
        Unchanged = 4
    }
}
