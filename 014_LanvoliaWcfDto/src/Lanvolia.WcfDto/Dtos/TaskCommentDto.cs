using System;
using System.Runtime.Serialization;

using Lanvolia.WcfDto.Enums;


namespace Lanvolia.WcfDto.Dtos
{
	/// <summary>
    /// This class is a data transfer object for class Lanvolia.BusinessLayer.Interfaces.BoundaryConditions.ITaskComment.
	/// It inherits from BaseItemDto and adds other attributes.
	/// </summary>
	/// <remarks>
	/// Do not change this class.
	/// Any kind of changes may cause data loss in existing databases.
	/// This class maps the entity TaskComment.
    /// Attribute TaskDocumentLinkId refers to the superior DocumentLink.Id attribute. Link shall be created.
    /// Attribute TaskNodeDeviceLinkId refers to the superior NodeDeviceLink.Id attribute. In the current version TaskNodeDeviceLinkId is always 0.
    /// Attribute TaskTokenId refers to the superior Token.Id attribute. Link shall be created.
	/// </remarks>
    [DataContract]
    public class TaskCommentDto : BaseItemDto
	{


		/// <summary>
		/// The text of the task comment entity keept by the manufacturer or oem user..
		/// </summary>
		[DataMember(Order=1)]
		public string Text { get; set; }

        /// <summary>
        /// True if this task comment is created by the system.
        /// </summary>
        [DataMember(Order=2)]
        public bool IsCreatedAutomatically { get; set; }

        /// <summary>
        /// The protocol event of this task comment.
        /// </summary>
        [DataMember(Order=3)]
        public ProtocolEventEnum ProtocolEvent { get; set; }

        /// <summary>
        /// The task status.
        /// </summary>
        [DataMember(Order=4)]
        public TaskStatusEnum TaskStatus { get; set; }

        /// <summary>
        /// The user who has created this comment.
        /// </summary>
        [DataMember(Order=5)]
        public UserDto UserCreated { get; set; }

        /// <summary>
        /// The creation date of this comment.
        /// </summary>
        [DataMember(Order=6)]
        public DateTime DateCreated { get; set; }

	}

}
