/*
 * Task source that asks the task service for the open tasks, with no filter of its own.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Tasks;

namespace Lanvolia.WcfClient.Presenter.Tasks.Infrastructure
{
	public class OpenTaskProvider : ITaskProvider
	{
		public List<Task> GetTasks(ITaskService taskService)
		{
			return taskService.GetOpenTasks();
		}
	}
}
