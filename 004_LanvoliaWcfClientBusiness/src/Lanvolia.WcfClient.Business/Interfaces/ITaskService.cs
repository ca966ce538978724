/*
 * Defines general task access: filtered and open lists, comments and protocol entries, read or
 * unread flags, and starting a consolidation job. The entity Task is aliased over
 * System.Threading.Tasks.Task in this file.
 */
namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Lanvolia.WcfClient.Common.Entities.Tasks;

    using Task = Lanvolia.WcfClient.Common.Entities.Tasks.Task;

    public interface ITaskService
    {
        List<Task> GetTasksByTaskFilter(TaskFilterRequest taskFilterRequest);

        void AddTaskComment(Task task);

        Task<List<TaskComment>> GetProtocolEntriesForTaskAsync(int taskId, CancellationToken cancellationToken);

        /// <summary>
        /// Task&lt;Task&gt; wraps the entity in an awaitable, because the non-generic alias does
        /// not match the generic Task&lt;T&gt;.
        /// </summary>
        Task<Task> GetTaskByIdAsync(int taskId, CancellationToken cancellationToken);

        /// <summary>
        /// Must be fully qualified, because plain Task here names the entity type.
        /// </summary>
        System.Threading.Tasks.Task MarkTaskAsReadAsync(int taskId, CancellationToken cancellationToken);

        void MarkTaskAsUnread(int taskId);

        void MarkTasksAsUnread(List<int> taskIds);

        void MarkTasksAsRead(List<int> taskIds);

        List<Task> GetOpenTasks();

        void MarkTaskAsRead(int taskId);

        /// <summary>
        /// Starts a job and returns its int id, with no input.
        /// </summary>
        int CreateConsolidateApprovalTasksJob();
    }
}
