/*
 * Gives read and update access to tasks through the injected IWcfTaskService: lookups, filtering,
 * protocol entries, read/unread flags, open tasks and a consolidation job. The single-task
 * read/unread methods wrap the id in a one-element list so they go through the same batch service
 * calls as the list variants. Protocol entries are copied into a List; all other results are
 * returned as the service gives them.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class TaskServiceAccess : ITaskServiceAccess
    {
        private readonly IWcfTaskService _service;

        public TaskServiceAccess(IWcfTaskService service)
        {
            _service = service;
        }

        public TaskDto GetTaskById(int taskId)
        {
            return _service.GetTaskById(taskId);
        }

        public IList<TaskDto> GetTasksByFilter(TaskFilterRequestDto taskFilterRequest)
        {
            // The filter request goes to GetFilteredTasks unchanged, and the service's list is
            // returned without a copy.
            return _service.GetFilteredTasks(taskFilterRequest);
        }

        public void AddTaskProtocolEntry(int taskId, string protocol)
        {
            _service.AddTaskProtocolEntry(taskId, protocol);
        }

        public List<TaskCommentDto> GetProtocolEntriesForTask(int taskId)
        {
            // ToList turns the service result into a new List whatever collection type it arrives
            // as. A null result would throw ArgumentNullException here.
            return _service.GetProtocolEntriesForTask(taskId).ToList();
        }

        public void MarkTaskAsRead(int taskId)
        {
            // For example, MarkTaskAsRead(7) sends the list [7] to the same MarkTasksAsRead
            // operation that the batch method below uses.
            _service.MarkTasksAsRead(new List<int> { taskId });
        }

        public void MarkTaskAsUnread(int taskId)
        {
            _service.MarkTasksAsUnread(new List<int> { taskId });
        }

        public void MarkTasksAsUnread(List<int> taskIds)
        {
            _service.MarkTasksAsUnread(taskIds);
        }

        public void MarkTasksAsRead(List<int> taskIds)
        {
            _service.MarkTasksAsRead(taskIds);
        }

        public IList<TaskDto> GetOpenTasks()
        {
            return _service.GetOpenTasks();
        }

        public int CreateConsolidateApprovalTasksJob()
        {
            // Returns the service's int result unchanged.
            return _service.CreateConsolidateApprovalTasksJob();
        }
    }
}
