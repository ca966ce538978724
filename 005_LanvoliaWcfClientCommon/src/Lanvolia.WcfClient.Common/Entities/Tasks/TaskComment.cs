using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Entities.Users;

namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    /// <summary>
    /// Represents a single task comment
    /// </summary>
    public class TaskComment
    {
        /// <summary>
        /// Needed alongside the other constructor, because declaring one removes the implicit
        /// parameterless constructor.
        /// </summary>
        public TaskComment()
        {
            // default constructor
        }

        /// <summary>
        /// Sets only Text. Every other member keeps its default.
        /// </summary>
        public TaskComment(string comment)
        {
            Text = comment;
        }

        /// <summary>
        /// Gets or sets the date created.
        /// </summary>
        /// <value>
        /// The date created.
        /// </value>
        public System.DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets the user created.
        /// </summary>
        public User UserCreated { get; set; }

        public string Text { get; set; }

        public bool IsCreatedAutomatically { get; set; }

        public ProtocolEvent ProtocolEvent { get; set; }

        public TaskStatus TaskStatus { get; set; }
    }
}
