/*
 * Declares a source of tasks that fetches its list through the ITaskService passed to each call
 * instead of holding one.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Business.Interfaces;

namespace Lanvolia.WcfClient.Presenter.Tasks.Infrastructure
{
    public interface ITaskProvider
    {
        List<WcfClient.Common.Entities.Tasks.Task> GetTasks(ITaskService taskService);
    }
}
