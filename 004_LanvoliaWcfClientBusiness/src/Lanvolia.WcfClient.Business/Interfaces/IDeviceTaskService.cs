namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System.Collections.Generic;

    using Lanvolia.WcfClient.Common.Entities.Tasks;
    using Lanvolia.WcfClient.Common.Entities.Users;

    /// <summary>
    /// IDeviceTaskService
    /// </summary>
    public interface IDeviceTaskService
    {
        /// <summary>
        /// The create device task.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        void CreateDeviceTask(CreateDeviceTaskRequest request);


        /// <summary>
        /// The commit multiple device tasks.
        /// </summary>
        /// <param name="task">
        /// The task.
        /// </param>
        void CommitMultipleDeviceTasks(IEnumerable<DeviceTask> task);

        /// <summary>
        /// The forward multiple device tasks.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        /// <param name="recipients">
        /// The recipients.
        /// </param>
        void ForwardMultipleDeviceTasks(IEnumerable<Task> tasks, IEnumerable<User> recipients);

        /// <summary>
        /// The cancel multiple device tasks.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        void CancelMultipleDeviceTasks(IEnumerable<Task> tasks);


        /// <summary>
        /// The send multiple device tasks to recipient.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        void SendMultipleDeviceTasksToRecipient(IEnumerable<Task> tasks);

        /// <summary>
        /// The send multiple device tasks to sender.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        void SendMultipleDeviceTasksToSender(IEnumerable<Task> tasks);


        /// <summary>
        /// The remove recipients multiple device tasks.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        /// <param name="recipientIds">
        /// The recipient ids.
        /// </param>
        void RemoveRecipientsMultipleDeviceTasks(IEnumerable<Task> tasks, List<int> recipientIds);
    }
}
