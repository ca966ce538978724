namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The enum task status.
    /// </summary>
    [DataContract]
    public enum TaskStatusEnum
    {
        /// <summary>
        ///     The undefined.
        /// </summary>
        [EnumMember]
        Undefined = 0,

        /// <summary>
        ///     The in process recipient
        /// </summary>
        [EnumMember]
        InProcessRecipient = 1,

        /// <summary>
        ///     The done
        /// </summary>
        [EnumMember]
        Done = 2,

        /// <summary>
        ///     The rejected
        /// </summary>
        [EnumMember]
        Rejected = 3,

        /// <summary>
        /// The canceled.
        /// </summary>
        [EnumMember]
        Canceled = 8,

        /// <summary>
        /// The waiting.
        /// </summary>
        [EnumMember]
        Waiting = 10,

        /// <summary>
        /// The in process originator.
        /// </summary>
        [EnumMember]
        InProcessSender = 11
    }
}
