using Lanvolia.WcfClient.Common.Entities.Users;

namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    /// <summary>
    /// Represents a single TaskRecipient
    /// </summary>
    public class TaskRecipient
    {
        /// <summary>
        /// Gets or sets the user.
        /// </summary>
        /// <value>
        /// The user.
        /// </value>
        public User User { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is the default recipient.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is default; otherwise, <c>false</c>.
        /// </value>
        public bool IsDefault { get; set; }
    }
}
