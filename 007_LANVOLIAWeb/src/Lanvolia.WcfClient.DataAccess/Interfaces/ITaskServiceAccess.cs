/*
 * Declares general task calls: load by id or filter, read and add protocol entries, mark one or
 * many tasks as read or unread, list open tasks, and start a consolidation.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface ITaskServiceAccess : IServiceAccess
    {
        TaskDto GetTaskById(int taskId);
        IList<TaskDto> GetTasksByFilter(TaskFilterRequestDto taskFilterRequest);
        void AddTaskProtocolEntry(int taskId, string protocol);
        List<TaskCommentDto> GetProtocolEntriesForTask(int taskId);
        /// <summary>
        /// Single-id and list variants exist for both read and unread, so a batch needs no loop of
        /// single calls.
        /// </summary>
        void MarkTaskAsRead(int taskId);
        void MarkTaskAsUnread(int taskId);
        void MarkTasksAsUnread(List<int> taskIds);
        void MarkTasksAsRead(List<int> taskIds);
        IList<TaskDto> GetOpenTasks();
        /// <summary>
        /// Takes no arguments and returns an int.
        /// </summary>
        int CreateConsolidateApprovalTasksJob();
    }
}
