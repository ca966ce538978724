namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System.Collections.Generic;
    using System.Threading;

    using Lanvolia.WcfClient.Common.Entities.Tasks;
    using Lanvolia.WcfClient.Common.Entities.Users;

    /// <summary>
    /// IInquiryTaskService
    /// </summary>
    public interface IInquiryTaskService
    {
        /// <summary>
        /// The create inquiry task.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        void CreateInquiryTask(CreateInquiryTaskRequest request);


        /// <summary>
        /// The commit multiple inquiry tasks.
        /// </summary>
        /// <param name="task">
        /// The task.
        /// </param>
        void CommitMultipleInquiryTasks(IEnumerable<InquiryTask> task);

        /// <summary>
        /// The forward multiple inquiry tasks.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        /// <param name="recipients">
        /// The recipients.
        /// </param>
        void ForwardMultipleInquiryTasks(IEnumerable<Task> tasks, IEnumerable<User> recipients);

        /// <summary>
        /// The cancel multiple inquiry tasks.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        void CancelMultipleInquiryTasks(IEnumerable<Task> tasks);
        

        /// <summary>
        /// The send multiple inquiry tasks to recipient.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        void SendMultipleInquiryTasksToRecipient(IEnumerable<Task> tasks);

        /// <summary>
        /// The send multiple inquiry tasks to sender.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        void SendMultipleInquiryTasksToSender(IEnumerable<Task> tasks);
        

        /// <summary>
        /// The remove recipients multiple inquiry tasks.
        /// </summary>
        /// <param name="tasks">
        /// The tasks.
        /// </param>
        /// <param name="userIds">
        /// The user ids.
        /// </param>
        void RemoveRecipientsMultipleInquiryTasks(IEnumerable<Task> tasks, List<int> userIds);

        /// <summary>
        /// The for async.
        /// </summary>
        /// <param name="inquiredTaskId">
        /// The inquired task id.
        /// </param>
        /// <param name="cancellationToken">
        /// The cancellation token.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        System.Threading.Tasks.Task<List<RelatedInquiryTask>> GetInquiryTasksForAsync(int inquiredTaskId, CancellationToken cancellationToken);
    }
}
