namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    /// <summary>
    /// Represents a summary of all device update tasks
    /// </summary>
    public class RequestDeviceTaskSummary
    {
        /// <summary>
        /// Gets or sets the total number of tasks.
        /// </summary>
        public int NumberOfAllTasks { get; set; }

        /// <summary>
        /// Gets or sets the number of canceled tasks.
        /// </summary>
        public int NumberOfCanceledTasks { get; set; }

        /// <summary>
        /// Gets or sets the number of done tasks.
        /// </summary>
        public int NumberOfDoneTasks { get; set; }

        /// <summary>
        /// Gets or sets the number of in-process tasks which the current user is a recipient of.
        /// </summary>
        public int NumberOfInProcessRecipientTasks { get; set; }

        /// <summary>
        /// Gets or sets the number of in-process tasks which the current user has created.
        /// </summary>
        public int NumberOfInProcessSenderTasks { get; set; }

        /// <summary>
        /// Gets or sets the number of rejected tasks.
        /// </summary>
        public int NumberOfRejectedTasks { get; set; }
    }
}
