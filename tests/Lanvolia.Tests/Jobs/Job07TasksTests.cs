/*
 * Integration tests that run task presenters through one scenario on a signed-in client. Show
 * attaches an already resolved presenter to a proxy view whose DoActionWithWaitCursor runs the
 * given action at once, which makes those actions synchronous. A CreateShellEvent subscriber
 * answers the comment and protocol dialogs the presenters open, using their own presenters. The
 * scenario requests a new manufacturer, lists, filters and opens tasks, comments on and cancels
 * the request, cancels an inquiry, and sends five tasks back to their senders. Later steps use
 * tasks, comments and protocol texts produced by earlier ones, so the steps must stay in this
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autofac;
using Castle.DynamicProxy;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;
using Lanvolia.WcfClient.Presenter.Tasks;
using Lanvolia.WcfClient.Presenter.Tasks.Infrastructure;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Lanvolia.Tests.Jobs
{
    [Collection("Signed in")]
    public class Job07TasksTests
    {
        private readonly IContainer _container;
        private readonly Guid _sessionId;

        public Job07TasksTests(SignedInClient client)
        {
            _container = client.Container;
            // Written into each view as CurrentSessionId by Show.
            _sessionId = _container.Resolve<IApplicationContextProvider>().SessionManager.GetFirstSession().SessionId;
        }

        /// <summary>Shows a presenter on a recording view that, as the WPF views do, runs what it is given to do under the wait cursor.</summary>
        private RecordingView<T> Show<T>(IPresenter<T> presenter, object parameter, Action<RecordingView<T>> prepare = null) where T : class, IView
        {
            var view = new RecordingView<T> { ["CurrentSessionId"] = _sessionId, ["Parameter"] = parameter };
            prepare?.Invoke(view);
            // Because DoActionWithWaitCursor runs its action during the call, a presenter's work
            // is done by the time the command returns to the test.
            presenter.View = new ProxyGenerator().CreateInterfaceProxyWithoutTarget<T>(new RunsActions(view));
            presenter.OnViewLoaded();
            return view;
        }

        [Fact]
        public void TasksAreListedOpenAndFilteredAndANewManufacturerIsRequestedCommentedAndCanceled()
        {
            // The comment and protocol shells, answered through their presenters.
            Action<CreateShellRequest> shells = request =>
            {
                // The saved text "Catalogue data attached" is the comment later expected in the
                // request's history and in task 68's protocol.
                if (request.Parameter is TaskBaseCommentParameter)
                {
                    var comment = _container.Resolve<ITaskBaseCommentPresenter>();
                    Show(comment, request.Parameter);
                    comment.SaveComment("Catalogue data attached");
                }
                else if (request.Parameter is TaskProtocolParameter)
                {
                    // The user can answer Yes only where the dialog shows the button.
                    var protocol = _container.Resolve<ITaskProtocolPresenter>();
                    // CallsOf lists the calls the view recorded; if UnvisibleYesButton was called,
                    // Yes is not clicked.
                    if (!Show(protocol, request.Parameter).CallsOf("UnvisibleYesButton").Any())
                    {
                        // Padded with spaces; the protocol entry is expected to read "Not needed
                        // any more", so the text is trimmed on the way.
                        protocol.YesButtonClicked("  Not needed any more  ");
                    }
                }
            };
            var createShell = _container.Resolve<IEventAggregator>().GetEvent<CreateShellEvent>();
            // Passing true keeps a strong reference to the lambda, which nothing else holds, so it
            // stays subscribed until the finally block.
            createShell.Subscribe(shells, true);
            try
            {
                var request = _container.Resolve<ITaskRequestNewManufacturerPresenter>();
                // The form is preset before loading; this presenter takes no parameter.
                var requestView = Show(request, null, v => { v["ManufacturerName"] = "Weidmueller"; v["Description"] = "Terminals supplier"; });
                request.OkButtonClicked();
                // The first OK succeeds and closes the dialog once.
                Assert.Single(requestView.CallsOf("CloseShell"));
                requestView["ManufacturerName"] = "siemens ";
                request.OkButtonClicked();
                // The duplicate message gets the name exactly as entered, trailing space included,
                // as its first argument.
                Assert.Equal("siemens ", requestView.CallsOf("ShowManufacturerNameOrNameMappingAlreadyExistsMessage").Single()[0]);

                var tasks = _container.Resolve<ITaskPresenter>();
                var tasksView = Show(tasks, null, v => v["SelectedTasks"] = new List<Task>());
                tasks.RefreshTasks(new OpenTaskProvider(), true);
                Assert.Contains(((IList<RequestManufacturerTask>)tasksView["NewManufacturerTasks"]), t => t.ManufacturerName == "Rittal");
                Assert.Contains(((IList<Task>)tasksView["AllTasks"]), t => t is PartsListNotificationTask);
                // The request made above is not among the open tasks listed.
                Assert.DoesNotContain(((IList<Task>)tasksView["AllTasks"]), t => t is RequestManufacturerTask && ((RequestManufacturerTask)t).ManufacturerName == "Weidmueller");

                // the details of a QS check open the QS task editor
                var opened = new List<CreateShellRequest>();
                // A second subscriber records the shells opened; the shells handler also receives
                // them but answers only comment and protocol parameters.
                var record = createShell.Subscribe(opened.Add, true);
                // Take(1) hands over at most one QS check.
                tasks.ShowTaskDetails(((IList<Task>)tasksView["AllTasks"]).OfType<QSCheckTask>().Take(1));
                // Removed right away, so only this call's shell is recorded.
                createShell.Unsubscribe(record);
                Assert.Equal(ShellCreatorNames.EditQsTask, opened.Single().ShellName);

                tasks.RefreshTasks(new FilteredTaskProvider(new DefaultTaskFilterRequest { TaskTypes = new List<TaskType> { TaskType.RequestNewManufacturer } }), true);
                // Cast throws if the filter lets any task through that is not a
                // RequestManufacturerTask.
                var mine = ((IList<Task>)tasksView["AllTasks"]).Cast<RequestManufacturerTask>().Single(t => t.ManufacturerName == "Weidmueller");
                Assert.Contains(AllowedTaskFunction.IsCancelingAllowed, mine.AllowedTaskFunctions);

                var edit = _container.Resolve<ITaskEditRequestNewManufacturerPresenter>();
                var editView = Show(edit, new TaskEditRequestNewManufacturerParameter { Task = mine });
                ((TaskEditRequestNewManufacturerPresenter)edit).OnViewLoadedAsync().Wait();
                ((TaskEditRequestNewManufacturerPresenter)edit).AddProtocol();
                Func<List<TaskComment>> comments = () => (List<TaskComment>)editView["CommentHistory"];
                // Polls up to 10 seconds for the two comments and for the task to be read; it does
                // not fail on timeout, the next assertion does.
                SpinWait.SpinUntil(() => comments().Count == 2 && !((Task)editView["Task"]).IsUnread, 10000);
                Assert.Equal(new[] { "Terminals supplier", "Catalogue data attached" }, comments().Select(c => c.Text));
                edit.OnViewCleanup();

                tasksView["SelectedTasks"] = new List<Task> { mine };
                // Canceling opens the protocol shell, which the handler confirms with the padded
                // text.
                tasks.CancelSelectedTasks();
                Assert.Equal(TaskStatus.Canceled, ((IList<Task>)tasksView["AllTasks"]).Single(t => t.Id == mine.Id).TaskStatus);
                Assert.Equal("Not needed any more", _container.Resolve<WcfClient.Business.Interfaces.ITaskService>().GetProtocolEntriesForTaskAsync(mine.Id.Value, default).Result.Last().Text);
                tasks.OnViewCleanup();

                // an inquiry is canceled from its editor once the protocol is confirmed
                var inquiry = _container.Resolve<ITaskEditInquiryTaskPresenter>();
                // Only the Id is set; the resulting status is read back from the service by that
                // same Id.
                Show(inquiry, new TaskEditInquiryTaskParameter { Task = new InquiryTask { Id = 69 } });
                ((TaskEditInquiryTaskPresenter)inquiry).OnViewLoadedAsync().Wait();
                inquiry.CancelTask();
                Assert.Equal(TaskStatus.Canceled, _container.Resolve<WcfClient.Business.Interfaces.ITaskService>().GetTaskByIdAsync(69, default).Result.TaskStatus);

                // the parts-list notification sent to admin may go back to its sender, and not on to a recipient; a comment is added to it
                var taskService = _container.Resolve<WcfClient.Business.Interfaces.ITaskService>();
                var notification = _container.Resolve<ITaskEditPartsListNotificationTaskPresenter>();
                var notificationView = Show(notification, new TaskEditPartsListNotificationTaskParameter { Task = new PartsListNotificationTask { Id = 68 } });
                ((TaskEditPartsListNotificationTaskPresenter)notification).OnViewLoadedAsync().Wait();
                // The last call of each Enable method counts; its first argument is the state:
                // sending to sender enabled, to a recipient disabled.
                Assert.Equal(new object[] { true, false }, new[] { "EnableSendToSenderButton", "EnableSendToRecipientButton" }.Select(m => notificationView.CallsOf(m).Last()[0]));
                notification.AddTaskProtocol();
                Assert.Contains("Catalogue data attached", taskService.GetProtocolEntriesForTaskAsync(68, default).Result.Select(c => c.Text));

                // each task editor sends its task back to the sender once the protocol is confirmed
                opened.Clear();
                record = createShell.Subscribe(opened.Add, true);
                // Each entry pairs an editor with its parameter; the notification editor has null
                // because it is already shown and loaded above.
                foreach (var editor in new[]
                {
                    Tuple.Create<object, object>(notification, null),
                    Tuple.Create<object, object>(_container.Resolve<ITaskEditDeviceTaskPresenter>(), new TaskEditDeviceTaskParameter { Task = new DeviceTask { Id = 60 } }),
                    Tuple.Create<object, object>(_container.Resolve<ITaskEditRequestNewDevicePresenter>(), new TaskEditRequestNewDeviceParameter { Task = new RequestDeviceTask { Id = 62 } }),
                    Tuple.Create<object, object>(_container.Resolve<ITaskEditRequestDeviceAprovalForProjectPresenter>(), new TaskEditAddDeviceToProjectTaskParameter { Task = new AddDeviceToProjectTask { Id = 64 } }),
                    Tuple.Create<object, object>(_container.Resolve<ITaskEditRequestNewManufacturerPresenter>(), new TaskEditRequestNewManufacturerParameter { Task = new RequestManufacturerTask { Id = 65 } }),
                })
                {
                    // Through dynamic, Show's type argument and the presenter calls are resolved
                    // at run time on the concrete presenter type.
                    dynamic presenter = editor.Item1;
                    if (editor.Item2 != null)
                    {
                        Show(presenter, editor.Item2);
                        presenter.OnViewLoadedAsync().Wait();
                    }

                    presenter.SendTaskToSender();
                    presenter.OnViewCleanup();
                }

                createShell.Unsubscribe(record);
                // Each of the five editors is expected to open one protocol shell with
                // ReturnToSender, in the order of the array.
                Assert.Equal(Enumerable.Repeat(TaskAction.ReturnToSender, 5), opened.Select(r => r.Parameter).OfType<TaskProtocolParameter>().Select(p => p.TaskAction));
                Assert.All(new[] { 68, 60, 62, 64, 65 }, id => Assert.Equal(TaskStatus.InProcessSender, taskService.GetTaskByIdAsync(id, default).Result.TaskStatus));
            }
            finally
            {
                // Unsubscribes even after a failed assertion, so the handler cannot answer shells
                // in other tests that share the signed-in container.
                createShell.Unsubscribe(shells);
            }
        }

        private sealed class RunsActions : IInterceptor
        {
            /// <summary>
            /// Receives every call other than DoActionWithWaitCursor.
            /// </summary>
            private readonly IInterceptor _view;

            public RunsActions(IInterceptor view)
            {
                _view = view;
            }

            public void Intercept(IInvocation invocation)
            {
                // The action runs on the calling thread with no wait cursor, and no return value
                // is set.
                if (invocation.Method.Name == "DoActionWithWaitCursor")
                {
                    ((Action)invocation.Arguments[0])();
                    return;
                }

                _view.Intercept(invocation);
            }
        }
    }
}
