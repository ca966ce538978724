/*
 * Task source that returns the tasks matching a filter request fixed at construction, so callers
 * fetch them through the common ITaskProvider interface.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Tasks;

namespace Lanvolia.WcfClient.Presenter.Tasks.Infrastructure
{
	public class FilteredTaskProvider : ITaskProvider
	{
		private readonly TaskFilterRequest _taskFilterRequest;

		public FilteredTaskProvider(TaskFilterRequest taskFilterRequest)
		{
			_taskFilterRequest = taskFilterRequest;
		}
	
		public List<Task> GetTasks(ITaskService taskService)
		{
			return taskService.GetTasksByTaskFilter(_taskFilterRequest);
		}
	}
}
