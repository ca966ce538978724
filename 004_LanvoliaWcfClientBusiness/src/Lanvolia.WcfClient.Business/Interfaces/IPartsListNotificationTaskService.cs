namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System.Collections.Generic;

    using Lanvolia.WcfClient.Common.Entities.Tasks;

    /// <summary>
    /// IPartsListNotificationTaskService
    /// </summary>
    public interface IPartsListNotificationTaskService
    {
        /// <summary>
        /// The commit multiple parts list notification tasks.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        void CommitMultiplePartsListNotificationTasks(IEnumerable<PartsListNotificationTask> tasks);

        /// <summary>
        /// The forward multiple parts list notification tasks.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        /// <param name="recipients">
        /// The recipients.
        /// </param>
        void ForwardMultiplePartsListNotificationTasks(IEnumerable<Task> tasks, List<int> recipients);

        /// <summary>
        /// The cancel multiple parts list notification tasks.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        void CancelMultiplePartsListNotificationTasks(IEnumerable<Task> tasks);

        /// <summary>
        /// The reject multiple parts list notification tasks.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        void RejectMultiplePartsListNotificationTasks(IEnumerable<Task> tasks);

        /// <summary>
        /// The send to sender multiple parts list notification tasks.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        void SendToSenderMultiplePartsListNotificationTasks(IEnumerable<Task> tasks);

        /// <summary>
        /// The send to recipient multiple parts list notification tasks.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        void SendToRecipientMultiplePartsListNotificationTasks(IEnumerable<Task> tasks);

        /// <summary>
        /// The remove recipients multiple parts list notification tasks.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        /// <param name="recipientIds">
        /// The recipient ids.
        /// </param>
        void RemoveRecipientsMultiplePartsListNotificationTasks(List<Task> tasks, List<int> recipientIds);

        /// <summary>
        /// The create multiple parts list notification tasks.
        /// </summary>
        /// <param name="partsListIds">
        /// The parts list ids.
        /// </param>
        void CreateMultiplePartsListNotificationTasks(IEnumerable<int> partsListIds);
    }
}
