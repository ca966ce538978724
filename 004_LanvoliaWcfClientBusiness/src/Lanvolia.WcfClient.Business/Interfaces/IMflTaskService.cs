namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System.Collections.Generic;

    using Lanvolia.WcfClient.Common.Entities.Tasks;
    using Lanvolia.WcfClient.Common.Entities.Users;

    /// <summary>
    /// The i mfl task service.
    /// </summary>
    public interface IMflTaskService
    {
        /// <summary>
        /// The create mfl task.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        void CreateMflTask(CreateMflTaskRequest request);

        /// <summary>
        /// The commit multiple mfl tasks.
        /// </summary>
        /// <param name="task">
        /// The task.
        /// </param>
        void CommitMultipleMflTasks(IEnumerable<AddDeviceToMflTask> task);

        /// <summary>
        /// The forward multiple mfl tasks.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        void ForwardMultipleMflTasks(IEnumerable<AddDeviceToMflTask> tasks, int nodeId);

        /// <summary>
        /// The cancel multiple mfl tasks.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        /// <param name="enforceDeleteTemporaryDevice">
        /// The enforce delete temporary device.
        /// </param>
        void CancelMultipleMflTasks(IEnumerable<AddDeviceToMflTask> tasks, bool enforceDeleteTemporaryDevice);

        /// <summary>
        /// The reject multiple mfl tasks.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        /// <param name="enforceDeleteTemporaryDevice">
        /// The enforce delete temporary device.
        /// </param>
        void RejectMultipleMflTasks(IEnumerable<AddDeviceToMflTask> tasks, bool enforceDeleteTemporaryDevice);

        /// <summary>
        /// The add recipients multiple mfl tasks.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        /// <param name="recipientIds">
        /// The recipient ids.
        /// </param>
        void AddRecipientsMultipleMflTasks(List<AddDeviceToMflTask> tasks, List<int> recipientIds);

        /// <summary>
        /// The send multiple mfl tasks to sender.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        void SendMultipleMflTasksToSender(List<AddDeviceToMflTask> tasks);

        /// <summary>
        /// The send multiple mfl tasks to recipient.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        void SendMultipleMflTasksToRecipient(List<AddDeviceToMflTask> tasks);

        /// <summary>
        /// The update node in mfl tasks.
        /// </summary>
        /// <param name="taskId">
        /// The task id.
        /// </param>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        void UpdateNodeInMflTasks(int taskId, int nodeId);

        /// <summary>
        /// The remove recipients multiple mfl tasks.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        /// <param name="recipientIds">
        /// The recipient ids.
        /// </param>
        void RemoveRecipientsMultipleMflTasks(List<Task> tasks, List<int> recipientIds);
    }
}
