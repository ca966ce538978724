namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The enum task read state.
    /// </summary>
    [DataContract]
    public enum TaskReadStateEnum
    {
        /// <summary>
        /// The Read.
        /// </summary>
        [EnumMember]
        Read = 1,

        /// <summary>
        /// The UnRead.
        /// </summary>
        [EnumMember]
        Unread = 2,
    }
}
