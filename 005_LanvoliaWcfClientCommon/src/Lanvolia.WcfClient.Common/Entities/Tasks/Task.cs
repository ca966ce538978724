namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AutoMapper;
    using Lanvolia.WcfClient.Common.Enums;
    using Lanvolia.WcfClient.Common.Entities.Users;
    using Lanvolia.WcfClient.Common.Interfaces;

    /// <summary>
    /// Represents a single task
    /// </summary>
    public abstract class Task : IBaseItem, ICloneTo<Task>
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public int? Id { get; set; }

        public ICollection<AllowedTaskFunction> AllowedTaskFunctions { get; set; }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the date the task was created.
        /// </summary>
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets the date the task was updated.
        /// </summary>
        public DateTime DateUpdated { get; set; }

        /// <summary>
        /// Gets or sets the recipients of this task.
        /// </summary>
        public List<TaskRecipient> Recipients { get; set; }

        public DateTime? RemindAt { get; set; }

        /// <summary>
        /// Gets or sets the sender of this task.
        /// </summary>
        public User SenderUser { get; set; }

        public bool IsUnread { get; set; }

        /// <summary>
        /// Initialized, so a new task has an empty comment list instead of null.
        /// </summary>
        public List<TaskComment> TaskComments { get; set; } = new List<TaskComment>();

        public TaskStatus TaskStatus { get; set; }

        public TaskType TaskType { get; set; }

        public TaskCreationOrigin TaskCreationOrigin { get; set; }

        /// <summary>
        /// Defaults to an empty string, not null.
        /// </summary>
        public string ProtocolEntryToAdd { get; set; } = string.Empty;

        #region Computed Properties

        public string ImageKey
        {
            get { return "Task"; }
        }

        /// <summary>
        /// Id 7 gives "Task7". A null Id adds nothing, giving just "Task".
        /// </summary>
        public string Text
        {
            get { return ImageKey + Id; }
        }
        /// <summary>
        /// Requires SenderUser to be set. The setter writes into that User object instead of
        /// replacing it.
        /// </summary>
        public string SenderUserName
        {
            get { return SenderUser.UserName; }
            set { SenderUser.UserName = value; }
        }
        public string ToUsers
        {
            get
            {
                // Recipients must not be null. Null entries are skipped, but each remaining one
                // needs a User. Users "a" and "b" give "a; b"; no recipients give an empty string.
                return Recipients.Where(recipient => recipient != null).Aggregate(string.Empty, (current, recipient) => current + recipient.User.UserName + "; ").TrimEnd(';', ' ');
            }
        }
        #endregion Computed Properties

        #endregion Public Properties

        #region Public Methods and Operators

        /// <summary>
        /// Clone onto the target.
        /// </summary>
        /// <param name="target">The target.</param>
        public abstract void CloneTo(Task target);

        #endregion Public Methods and Operators
    }
}
