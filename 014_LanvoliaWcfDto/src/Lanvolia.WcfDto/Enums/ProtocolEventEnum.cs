namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines the log-protocol events.
    /// </summary>
    /// <remarks>
    /// Don't renumber these enum values, you will break existing data.
    /// </remarks>
    [DataContract]
    public enum ProtocolEventEnum
    {
        /// <summary>
        /// The undefined.
        /// </summary>
        [EnumMember]
        Undefined = 0,

        /// <summary>
        /// The task created.
        /// </summary>
        [EnumMember]
        TaskCreated = 1,

        /// <summary>
        /// The comment changed.
        /// </summary>
        [EnumMember]
        CommentChanged = 2,

        /// <summary>
        /// The status changed.
        /// </summary>
        [EnumMember]
        StatusChanged = 3,

        /// <summary>
        /// The recipient added.
        /// </summary>
        [EnumMember]
        RecipientAdded = 4,

        /// <summary>
        /// The recipient removed.
        /// </summary>
        [EnumMember]
        RecipientRemoved = 5,

        /// <summary>
        /// The forwarded to node.
        /// </summary>
        [EnumMember]
        ForwardedToNode = 6,

        /// <summary>
        /// The sender user changed.
        /// </summary>
        [EnumMember]
        SenderUserChanged = 7,

        /// <summary>
        /// The node device link could not be created.
        /// </summary>
        [EnumMember]
        NodeDeviceLinkCouldNotBeCreated = 8,

        /// <summary>
        /// The inquiry task created.
        /// </summary>
        [EnumMember]
        InquiryTaskCreated = 9
    }
}
