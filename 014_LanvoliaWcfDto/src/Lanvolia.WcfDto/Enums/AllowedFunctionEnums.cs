using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Enums
{
    /// <summary>
    /// Enum with allowed task methods.
    /// </summary>
    [DataContract]
    public enum AllowedTaskFunctionEnum
    {
        /// <summary>
        /// Switches to retrieve if it is allowed to update task comment.
        /// </summary>
        [EnumMember]
        IsUpdatingCommentAllowed,

        /// <summary>
        /// Switches to retrieve if it is allowed to update task data.
        /// </summary>
        [EnumMember]
        IsUpdatingDataAllowed,

        /// <summary>
        /// Switches to retrieve if it is allowed to update node.
        /// </summary>
        [EnumMember]
        IsUpdatingNodeAllowed,

        /// <summary>
        /// Switches to retrieve if it is allowed to commit task.
        /// </summary>
        [EnumMember]
        IsCommittingAllowed,

        /// <summary>
        /// Switches to retrieve if it is allowed to reject task.
        /// </summary>
        [EnumMember]
        IsRejectingAllowed,

        /// <summary>
        /// Switches to retrieve if it is allowed to cancel task.
        /// </summary>
        [EnumMember]
        IsCancelingAllowed,

        /// <summary>
        /// Switches to retrieve if it is allowed to close task.
        /// </summary>
        [EnumMember]
        IsClosingAllowed,

        /// <summary>
        /// Switches to retrieve if it is allowed to forward to another node.
        /// </summary>
        [EnumMember]
        IsForwardingToNodeAllowed,

        /// <summary>
        /// Switches to retrieve if it is allowed to send task to recipient.
        /// </summary>
        [EnumMember]
        IsSendingToRecipientAllowed,

        /// <summary>
        /// Switches to retrieve if it is allowed to send task to sender.
        /// </summary>
        [EnumMember]
        IsSendingToSenderAllowed,

        /// <summary>
        /// Switches to retrieve if it is allowed to add recipients.
        /// </summary>
        [EnumMember]
        IsAddingRecipientsAllowed,

        /// <summary>
        /// Switches to retrieve if it is allowed to remove recipients.
        /// </summary>
        [EnumMember]
        IsRemovingRecipientsAllowed,

        /// <summary>
        /// Switches to retrieve if it is allowed to add inquiry task to given task.
        /// </summary>
        [EnumMember]
        IsAddingInquiryTaskAllowed
    }

    /// <summary>
    /// Enum with allowed job methods.
    /// </summary>
    [DataContract]
    public enum AllowedJobFunctionEnum
    {
        /// <summary>
        /// Switches to retrieve if it is allowed to cancel job.
        /// </summary>
        [EnumMember]
        IsCancelingAllowed = 1,

        /// <summary>
        /// Switches to retrieve if it is allowed to read job details.
        /// </summary>
        [EnumMember]
        IsReadingDetailsAllowed = 2
    }
}
