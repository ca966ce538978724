/*
 * Translates client-side task entities and filters into WCF DTOs, calls the task data access, and
 * maps the returned DTOs back to client task objects. Filter queries pick the DTO type from the
 * runtime type of the filter, map the shared fields with AutoMapper's static Mapper, and then set
 * the enum collections separately. The asynchronous methods only run the matching synchronous
 * access calls on the thread pool. Apart from the injected access object there is no shared state,
 * so calls need no particular order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Task = Lanvolia.WcfClient.Common.Entities.Tasks.Task;
using TaskStatus = Lanvolia.WcfClient.Common.Enums.TaskStatus;

namespace Lanvolia.WcfClient.Business.Services
{
  public class TaskService : ServiceBase, ITaskService
  {
    private readonly ITaskServiceAccess _taskServiceAccess;

    public TaskService(ITaskServiceAccess taskServiceAccess)
    {
      _taskServiceAccess = taskServiceAccess;
    }

    public List<Task> GetTasksByTaskFilter(TaskFilterRequest taskFilterRequest)
    {
      // Any filter that is not a DefaultTaskFilterRequest is cast to NodeTaskFilterRequest below,
      // so another subtype throws InvalidCastException there, and a null filter passes that cast
      // and then throws when its TaskStatus is read.
      if (taskFilterRequest is DefaultTaskFilterRequest)
      {
        var request = Mapper.Map<DefaultTaskFilterRequest, DefaultTaskFilterRequestDto>((DefaultTaskFilterRequest) taskFilterRequest);

        // The status and type lists are converted with the Map extension after the object mapping,
        // replacing whatever the mapping put in those members.
        request.RecipientTaskStatus = ((DefaultTaskFilterRequest)taskFilterRequest).RecipientTaskStatus.Map<TaskStatus, TaskStatusEnum>();
        request.SenderTaskStatus = ((DefaultTaskFilterRequest)taskFilterRequest).SenderTaskStatus.Map<TaskStatus, TaskStatusEnum>();
        request.TaskTypes = taskFilterRequest.TaskTypes.Map<TaskType, TaskTypeEnum>();

        return MappingExtensionsForTasks.MapToTasks(_taskServiceAccess.GetTasksByFilter(request)).ToList();
      }
      
      var nodeTaskFilterRequestDto = Mapper.Map<NodeTaskFilterRequest, NodeTaskFilterRequestDto>((NodeTaskFilterRequest)taskFilterRequest);

      nodeTaskFilterRequestDto.TaskStatus = ((NodeTaskFilterRequest)taskFilterRequest).TaskStatus.Map<TaskStatus, TaskStatusEnum>();
      nodeTaskFilterRequestDto.TaskTypes = taskFilterRequest.TaskTypes.Map<TaskType, TaskTypeEnum>();
      // Unlike the default branch, the node filter also carries the read states.
      nodeTaskFilterRequestDto.TaskReadStates = taskFilterRequest.TaskReadStates.Map<TaskReadState, TaskReadStateEnum>();

      return MappingExtensionsForTasks.MapToTasks(_taskServiceAccess.GetTasksByFilter(nodeTaskFilterRequestDto)).ToList();
    }
    
    public void AddTaskComment(Task task)
    {
      // A task without an ID is skipped silently, and its ProtocolEntryToAdd is never sent.
      if (!task.Id.HasValue)
        return;

      _taskServiceAccess.AddTaskProtocolEntry(task.Id.Value, task.ProtocolEntryToAdd);
    }

    public Task<List<TaskComment>> GetProtocolEntriesForTaskAsync(int taskId, CancellationToken cancellationToken)
    {
      // The token only stops the work if it is cancelled before the task starts; an access call
      // that is already running is not interrupted.
      return System.Threading.Tasks.Task.Run(() => GetProtocolEntriesForTask(taskId), cancellationToken);
    }

    public Task<Task> GetTaskByIdAsync(int taskId, CancellationToken cancellationToken)
    {
      return System.Threading.Tasks.Task.Run(() => GetTaskById(taskId), cancellationToken);
    }

    public System.Threading.Tasks.Task MarkTaskAsReadAsync(int taskId, CancellationToken cancellationToken)
    {
      return System.Threading.Tasks.Task.Run(() => _taskServiceAccess.MarkTaskAsRead(taskId), cancellationToken);
    }

    public void MarkTaskAsRead(int taskId)
    {
      _taskServiceAccess.MarkTaskAsRead(taskId);
    }

    public void MarkTaskAsUnread(int taskId)
    {
      _taskServiceAccess.MarkTaskAsUnread(taskId);
    }

    public void MarkTasksAsUnread(List<int> taskIds)
    {
      _taskServiceAccess.MarkTasksAsUnread(taskIds);
    }

    public void MarkTasksAsRead(List<int> taskIds)
    {
      _taskServiceAccess.MarkTasksAsRead(taskIds);
    }

    public List<Task> GetOpenTasks()
    {
      return MappingExtensionsForTasks.MapToTasks(_taskServiceAccess.GetOpenTasks()).ToList();
    }

    public int CreateConsolidateApprovalTasksJob()
    {
      return _taskServiceAccess.CreateConsolidateApprovalTasksJob();
    }

    /// <summary>
    /// Synchronous helper that the async wrapper runs on the thread pool; a null result from the
    /// access layer is handed to MapToTask as is.
    /// </summary>
    private Task GetTaskById(int taskId)
    {
      return MappingExtensionsForTasks.MapToTask(_taskServiceAccess.GetTaskById(taskId));
    }

    private List<TaskComment> GetProtocolEntriesForTask(int taskId)
    {
      // ToList enumerates the mapped comments inside the delegate given to Task.Run, so the
      // mapping runs on the worker thread rather than later in the caller.
      return MappingExtensionsForTasks.MapToTaskComments(_taskServiceAccess.GetProtocolEntriesForTask(taskId))
        .ToList();
    }
  }
}
