/*
 * Checks that the open task provider asks the task service for open tasks, and that the filtered
 * provider passes its own filter object on. Both return the service's list as it came.
 */
using System.Collections.Generic;
using Lanvolia.Tests.Business;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Presenter.Tasks.Infrastructure;
using Xunit;

namespace Lanvolia.Tests.Presenter
{
    public class TaskProviderTests
    {
        [Fact]
        public void TheOpenProviderAsksForOpenTasksAndTheFilteredOneForItsFilter()
        {
            var open = new List<Task> { new InquiryTask { Id = 1 } };
            var filtered = new List<Task> { new PartsListNotificationTask { Id = 2 } };
            TaskFilterRequest askedFilter = null;
            var service = new Fake<ITaskService>()
                .On("GetOpenTasks", a => open)
                .On("GetTasksByTaskFilter", a => { askedFilter = (TaskFilterRequest)a[0]; return filtered; });

            Assert.Same(open, new OpenTaskProvider().GetTasks(service.Object));
            // The fake records each called method's name, so this shows exactly one call, to
            // GetOpenTasks.
            Assert.Equal(new[] { "GetOpenTasks" }, service.Calls);

            var filter = new DefaultTaskFilterRequest();
            Assert.Same(filtered, new FilteredTaskProvider(filter).GetTasks(service.Object));
            // The same filter instance reaches the service.
            Assert.Same(filter, askedFilter);
        }
    }
}
