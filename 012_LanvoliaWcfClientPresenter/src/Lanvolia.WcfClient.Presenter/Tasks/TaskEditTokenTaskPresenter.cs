/*
 * Runs the edit window for a single token task by reacting to view commands with calls to the task
 * and token-task services. OnViewLoadedAsync must run first: it creates the shared cancellation
 * source, subscribes to inquiry-task saves, loads the full task and its comment history, and
 * enables buttons from the task's allowed functions. Most actions follow one pattern. They open a
 * comment shell through a CreateShellEvent, store the entered comment on
 * View.Task.ProtocolEntryToAdd, and call the service behind a wait cursor. They then publish
 * TaskSavedEvent with the task so other views can refresh, and often close the shell. Cancellation
 * through CancelPendingRequests surfaces as OperationCanceledException, which each async entry
 * point catches and ignores.
 */
namespace Lanvolia.WcfClient.Presenter.Tasks
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    using Common;

    using WcfClient.Common;
    using WcfClient.Common.Enums;
    using WcfClient.Common.Events;
    using WcfClient.Common.Events.Tasks;
    using WcfClient.Common.Events.Users;
    using WcfClient.Common.Extensions;
    using WcfClient.Common.Interfaces;
    using WcfClient.Common.Parameters;
    using WcfClient.Common.Parameters.Devices;
    using WcfClient.Common.Parameters.Tasks;
    using WcfClient.Common.UI;

    using Interfaces.Task;

    using PermissionHelper.Tasks;

    using WcfClient.Common.Entities.Tasks;

    using WcfClient.Business.Interfaces;

    using Microsoft.Practices.Prism.Events;

    using Evlevel.Common.Extensions;

    using Task = System.Threading.Tasks.Task;

    public class TaskEditTokenTaskPresenter : SessionPresenter<ITaskEditTokenTaskView>, ITaskEditTokenTaskPresenter
    {
        /// <summary>
        /// While suspended during the initial load, UpdateViewButtons does nothing, so no button is
        /// enabled from a partly loaded task.
        /// </summary>
        private readonly Suspender _loadingSuspender = new Suspender();

        private readonly ITaskService _taskService;
        private readonly ITokenTaskService _tokenTaskService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Created only in OnViewLoadedAsync; every method that reads its Token relies on that
        /// having happened first.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        public TaskEditTokenTaskPresenter(ITaskService taskService,
                                          ITokenTaskService tokenTaskService,
                                          IApplicationContextProvider applicationContextProvider,
                                          IShowMessage showMessage,
                                          IEventAggregator eventAggregator)
            : base(applicationContextProvider, showMessage)
        {
            _taskService = taskService;
            _tokenTaskService = tokenTaskService;
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// A task whose status is not Done closes straight away with true. For a Done task, the
        /// user is asked for a commit comment. Cancel returns false, No returns true without
        /// sending, and any other answer attaches the comment and sends the task to its recipient.
        /// </summary>
        public bool SaveAndClose()
        {
            if (View.Task.TaskStatus != TaskStatus.Done)
            {
                return true;
            }

            var parameters = new TaskProtocolParameter 
                                 {
                                     CallingForm = View.ParentFormOrSelf,
                                     TaskAction = TaskAction.Commit
                                 };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId,
                        ShellName = ShellCreatorNames.TaskComment,
                        Parameter = parameters
                    });

            // The result is read right after Publish returns, so the comment shell must have been
            // shown and answered within that call.
            if (parameters.Result.Equals(ResultParameter.ResultEnum.Cancel))
            {
                return false;
            }

            if (parameters.Result.Equals(ResultParameter.ResultEnum.No))
            {
                return true;
            }

            View.Task.ProtocolEntryToAdd = parameters.Comment;

            View.DoActionWithWaitCursor(() =>
            {
                _tokenTaskService.SendMultipleTokenTasksToRecipient(new List<WcfClient.Common.Entities.Tasks.Task> { View.Task });
            });

            SendTaskSavedEvent();

            return true;
        }

        /// <summary>
        /// Nothing is committed unless the comment dialog returns Yes. The comment travels on
        /// View.Task into CommitMultipleTokenTasks, and the shell closes with true afterwards.
        /// </summary>
        public void CommitTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Commit))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => 
                _tokenTaskService.CommitMultipleTokenTasks(new List<TokenTask> { View.Task }));
            SendTaskSavedEvent();

            View.CloseShell(true);
        }

        /// <summary>
        /// Same sequence as CommitTask, but the dialog is opened for TaskAction.Reject and the task
        /// is passed to RejectMultipleTokenTasks.
        /// </summary>
        public void RejectTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Reject))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => _tokenTaskService.RejectMultipleTokenTasks(new List<WcfClient.Common.Entities.Tasks.Task> { View.Task }));
            SendTaskSavedEvent();

            View.CloseShell(true);
        }

        /// <summary>
        /// The handler is subscribed only while the user-selection shell is open, so
        /// UsersSelectedForAddRecipientToTask does the forwarding. Once the shell returns, the
        /// handler is removed, and later selections made elsewhere do not forward this task.
        /// </summary>
        public async void AddRecipientToTask()
        {
            try
            {
                SessionEventAggregator.GetEvent<UsersSelectedEvent>().Subscribe(
                    UsersSelectedForAddRecipientToTask);

                _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                    new CreateShellRequest
                        {
                            SessionId = View.CurrentSessionId,
                            ShellName = ShellCreatorNames.SelectUserShell,
                            Parameter = CreateSelectUserParameter()
                        });

                SessionEventAggregator.GetEvent<UsersSelectedEvent>().Unsubscribe(
                    UsersSelectedForAddRecipientToTask);

                // Comments are reloaded after the forward so the history shows the newly added
                // protocol entry.
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);

                UpdateViewButtons();
            }
            catch (OperationCanceledException)
            {
                // Task was cancelled 
            }
        }

        public void TriggerRefreshTaskViewEvent()
        {
            // The payload is the DeviceTask type, not this task instance.
            SessionEventAggregator.GetEvent<RequestReloadTaskViewEvent>().Publish(typeof(DeviceTask));
        }

        public void ShowDevicesForToken(Guid tokenValue)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId,
                        ShellName = ShellCreatorNames.ShowDevicesForTokenShell,
                        Parameter = new ShowDevicesForTokenParameter
                                        {
                                            CallingForm = View.ParentFormOrSelf,
                                            TokenValue = tokenValue
                                        }
                    });
        }

        /// <summary>
        /// Unlike GetProtocolEntryForTaskAction, this dialog counts Ok as acceptance. An empty or
        /// null comment is also treated as a decline, so nothing is sent.
        /// </summary>
        public async void AddProtocol()
        {
            try
            {
                var protocolParameter = new TaskBaseCommentParameter { CallingForm = View.ParentFormOrSelf };
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                    new CreateShellRequest
                        {
                            SessionId = View.CurrentSessionId,
                            ShellName = ShellCreatorNames.TaskComment,
                            Parameter = protocolParameter
                        });

                if (!protocolParameter.Result.Equals(ResultParameter.ResultEnum.Ok)
                    || string.IsNullOrEmpty(protocolParameter.Comment))
                {
                    return;
                }

                View.Task.ProtocolEntryToAdd = protocolParameter.Comment;
                // AddTaskComment is synchronous, so the reload that follows sees the new entry.
                _taskService.AddTaskComment(View.Task);

                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);

                SendTaskSavedEvent();
            }
            catch (OperationCanceledException)
            {
                // Task was cancelled 
            }
        }

        /// <summary>
        /// The comment dialog is opened with TaskAction.Reject even though the task goes back to
        /// its sender.
        /// </summary>
        public void SendTaskToSender()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Reject))
            {
                return;
            }

            View.DoActionWithWaitCursor(
                () => _tokenTaskService.SendMultipleTokenTasksToSender(new List<WcfClient.Common.Entities.Tasks.Task> { View.Task }));

            SendTaskSavedEvent();

            View.CloseShell(true);
        }

        /// <summary>
        /// The comment dialog uses TaskAction.Commit before the task is passed on to its recipient.
        /// </summary>
        public void SendTaskToRecipient()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Commit))
            {
                return;
            }

            View.DoActionWithWaitCursor(
                () => _tokenTaskService.SendMultipleTokenTasksToRecipient(new List<WcfClient.Common.Entities.Tasks.Task> { View.Task }));

            SendTaskSavedEvent();

            View.CloseShell(true);
        }

        public async void DeleteRecipientFromTask()
        {
            try
            {
                // The method stops if the user declines the confirmation or the selected recipient
                // has no user id. The id check matters because Id.Value is read below.
                if (!ShowConfirmDeletion(View.ParentFormOrSelf, View.SelectedRecipient.User.UserName)
                    || !View.SelectedRecipient.User.Id.HasValue)
                {
                    return;
                }

                if (!GetProtocolEntryForTaskAction(TaskAction.Cancel))
                {
                    return;
                }

                // The id is copied into a local before the lambda, so the later self-removal check
                // still has it after the recipient is removed from the view.
                var selectedRecipientId = View.SelectedRecipient.User.Id.Value;
                View.DoActionWithWaitCursor(() => _tokenTaskService.RemoveRecipientsMultipleTokenTasks(
                    new List<WcfClient.Common.Entities.Tasks.Task> { View.Task },
                    new List<int> { selectedRecipientId }));

                // The server call has already removed the recipient, so the local task and the
                // grid are updated to match without a reload.
                View.Task.Recipients.Remove(View.SelectedRecipient);
                View.RemoveSelectedRecipient();

                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);

                SendTaskSavedEvent();

                // Schliesse Task falls der Eigentümer des Tasks sich selber löscht
                if (selectedRecipientId == _applicationContextProvider.User.LoggedInUser.Id.Value)
                {
                    View.CloseShell(true);
                }
            }
            catch (OperationCanceledException)
            {
                // Task was cancelled 
            }
        }

        /// <summary>
        /// The server is updated first, then the local IsUnread flag, then TaskSavedEvent is
        /// published so task lists redraw the read state.
        /// </summary>
        public void ToggleTaskReadState(bool markAsUnread)
        {
            if (markAsUnread)
            {
                _taskService.MarkTaskAsUnread(View.Task.Id.Value);
                View.Task.IsUnread = true;
            }
            else
            {
                _taskService.MarkTaskAsRead(View.Task.Id.Value);
                View.Task.IsUnread = false;
            }
            SendTaskSavedEvent();
        }

        public void Close()
        {
            // Passes false, whereas every action method that changed the task on the server passes
            // true.
            View.CloseShell(false);
        }

        public void CancelTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Cancel))
            {
                return;
            }

            View.DoActionWithWaitCursor(() =>
                _tokenTaskService.CancelMultipleTokenTasks(new List<WcfClient.Common.Entities.Tasks.Task> { View.Task }));

            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        public async Task OnViewLoadedAsync()
        {
            // A new source is created on every load, and RegisterEvents subscribes
            // InquiryTaskSaved; OnViewCleanup removes that subscription.
            _cancellationTokenSource = new CancellationTokenSource();
            RegisterEvents();

            try
            {
                using (_loadingSuspender.Suspend())
                {
                    var taskParameter = (TaskEditTokenTaskParameter)Parameter;

                    // Since we get partially loaded task objects (w/o actual value like "TokenValue"), load full object and update properties which need to be visible
                    View.Task = taskParameter.Task;
                    // The parameter's task is shown first, then replaced by the complete object
                    // from the service. The cast fails if the service returns something other than
                    // a TokenTask.
                    View.Task = (TokenTask)await _taskService.GetTaskByIdAsync(taskParameter.Task.Id.Value, _cancellationTokenSource.Token);

                    if (_cancellationTokenSource.IsCancellationRequested)
                    {
                        // Leaving here exits the suspension block without reaching
                        // UpdateViewButtons, so the buttons stay as they were.
                        return;
                    }

                    await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                    // The token value is read only after the full task is loaded, because the
                    // partial task from the parameter lacks it.
                    View.TokenValue = View.Task.TokenValue;
                    
                    // Disable Buttons if Token does not exist any more -> not last recipient
                    if (!View.Task.TokenValue.HasValue)
                    {
                        View.DisableGetDevicesButton();
                        View.SetDeletedTokenInfo();
                    }

                    // Marking as read is skipped when IsLoginAs is set. Otherwise it is started
                    // without being awaited, so loading does not wait on it.
                    if (!_applicationContextProvider.User.IsLoginAs)
                    {
                        MarkTaskAsReadAsync(_cancellationTokenSource.Token).FireAndForget();
                    }
                }

                // Called after the suspension ends so the button states are computed once from the
                // fully loaded task.
                UpdateViewButtons();
            }
            catch (OperationCanceledException)
            {
                // Task was cancelled 
            }
        }

        public void ShowAccompanyingInquiryTasks()
        {
            // Uses the first session from the session manager rather than View.CurrentSessionId,
            // as the other shells do.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                    {
                        SessionId = _applicationContextProvider.SessionManager.GetFirstSession().SessionId,
                        ShellName = ShellCreatorNames.ShowAccompanyingInquiryTasks,
                        Parameter = new ShowAccompanyingInquiryTasksParameter
                                        {
                                            CallingForm = View.ParentFormOrSelf,
                                            InquiredTask = View.Task
                                        }
                    });
        }

        public void UpdateViewButtons()
        {
            if (_loadingSuspender.IsSuspended)
            {
                return;
            }

            // Each button maps to one AllowedTaskFunction flag, except three. Delete-recipient is
            // decided by the permission helper, Save-and-close is enabled if either comment or
            // data updates are allowed, and read/unread is always enabled.
            View.EnableCommitButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsCommittingAllowed));
            View.EnableCancelButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsCancelingAllowed));
            View.EnableAddRecipientToTaskButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsForwardingToNodeAllowed));
            View.EnableDeleteRecipientToTaskButton(SelectedTaskRecipientCanBeDeleted());
            View.EnableInquiryTaskButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsAddingInquiryTaskAllowed));
            View.EnableRejectButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsRejectingAllowed));
            View.EnableAddProtocolButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingCommentAllowed));
            View.EnableSendToSenderButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsSendingToSenderAllowed));
            View.EnableSendToRecipientButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsSendingToRecipientAllowed));
            View.EnableSaveAndCloseButton(
                View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingCommentAllowed)
                || View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingDataAllowed));
            View.EnableReadUnreadTaskButton(true);
        }

        public void CreateInquiryTask()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId,
                        ShellName = ShellCreatorNames.TaskInquiryTask,
                        Parameter = new TaskInquiryTaskParameter
                                        {
                                            CallingForm = View.ParentFormOrSelf,
                                            InquiredTask = View.Task
                                        }
                    });
        }

        public void CancelPendingRequests()
        {
            // After this, every later await that uses the token throws OperationCanceledException,
            // which the callers catch. The source is only replaced by another OnViewLoadedAsync.
            _cancellationTokenSource.Cancel();
        }

        #region Custom-Event-Handling

        private void RegisterEvents()
        {
            _eventAggregator.GetEvent<InquiryTaskSavedEvent>().Subscribe(InquiryTaskSaved);
        }

        private void UnregisterEvents()
        {
            _eventAggregator.GetEvent<InquiryTaskSavedEvent>().Unsubscribe(InquiryTaskSaved);
        }

        /// <summary>
        /// InquiryTaskSavedEvent is published for any task, so the id check limits reloading to the
        /// task shown in this window.
        /// </summary>
        private async void InquiryTaskSaved(int taskId)
        {
            try
            {
                if (taskId == View.Task.Id.Value)
                {
                    await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                }
            }
            catch (OperationCanceledException)
            {
                // Task was cancelled 
            }
        }
        #endregion

        /// <summary>
        /// Unsubscribes before base cleanup so a closed window no longer reacts to inquiry-task
        /// saves.
        /// </summary>
        public override void OnViewCleanup()
        {
            UnregisterEvents();
            base.OnViewCleanup();
        }

        #region Private methods

        private async Task MarkTaskAsReadAsync(System.Threading.CancellationToken cancellationToken)
        {
            // On success, the local flag is cleared and TaskSavedEvent is published so lists
            // update. If cancelled, the exception skips both steps.
            await _taskService.MarkTaskAsReadAsync(View.Task.Id.Value, cancellationToken)
                .WithCancellation(cancellationToken);

            View.Task.IsUnread = false;
            SendTaskSavedEvent();
        }

        private bool SelectedTaskRecipientCanBeDeleted()
        {
            // Finds the logged-in user's own entry among the recipients; it is null when that user
            // is not a recipient. The permission helper uses it alongside the selected recipient
            // and the recipient count.
            var loggedInRecipient = View.Task.Recipients.FirstOrDefault(r => r.User.Id == _applicationContextProvider.User.Id);

            return HasPermissionForTaskRecipients.Remove(
                View.Task, View.SelectedRecipient, View.RecipientsCount, loggedInRecipient);
        }

        private void SendTaskSavedEvent()
        {
            // Publishes the whole task object, so subscribers see the local changes made just
            // before, such as IsUnread or added recipients.
            _eventAggregator.GetEvent<TaskSavedEvent>().Publish(View.Task);
        }

        /// <summary>
        /// Asks the user for a protocol comment for the given action, with the Cancel button
        /// excluded. Only a Yes answer returns true and stores the comment on the task, which the
        /// caller's following service call then carries. Any other answer returns false and leaves
        /// ProtocolEntryToAdd unchanged.
        /// </summary>
        private bool GetProtocolEntryForTaskAction(TaskAction taskAction)
        {
            var protocolParameter = new TaskProtocolParameter
                                        {
                                            CallingForm = View.ParentFormOrSelf,
                                            TaskAction = taskAction,
                                            NotAllowedResultButtons = new List<ResultParameter.ResultEnum> { ResultParameter.ResultEnum.Cancel }
                                        };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId,
                        ShellName = ShellCreatorNames.TaskComment,
                        Parameter = protocolParameter
                    });

            if (!protocolParameter.Result.Equals(ResultParameter.ResultEnum.Yes))
            {
                return false;
            }

            View.Task.ProtocolEntryToAdd = protocolParameter.Comment;
            return true;
        }

        private SelectUserParameter CreateSelectUserParameter()
        {
            // ToUsers is a semicolon-separated string of user names. All spaces are removed before
            // splitting, so "userA; userB" becomes ["userA", "userB"], and an empty string gives a
            // list holding one empty string.
            var selectUserParameter = new SelectUserParameter
            {
                CallingForm = View.ParentFormOrSelf,
                GridSelectionMode = GridSelectionMode.MultiSelectionMode,
                UsersWhichAreAlreadySelectedByUserName = new List<string>(View.Task.ToUsers.Replace(" ", string.Empty).Split(';'))
            };

            return selectUserParameter;
        }

        /// <summary>
        /// Used after every change that adds a protocol entry. It writes the result both onto the
        /// task and into the view's history grid.
        /// </summary>
        private async Task LoadTaskCommentsAsync(int taskId, CancellationToken cancellationToken)
        {
            var taskComments = await _taskService.GetProtocolEntriesForTaskAsync(taskId, cancellationToken)
                .WithCancellation(cancellationToken);

            // A null result from the service becomes an empty list, so the view never receives
            // null.
            View.Task.TaskComments = taskComments.EmptyListIfNull().ToList();

            View.CommentHistory = View.Task.TaskComments;
        }

        /// <summary>
        /// If the forward comment is declined, the selected users are dropped and nothing is sent.
        /// Each selected user must have an id, because Id.Value is read for all of them.
        /// </summary>
        private void UsersSelectedForAddRecipientToTask(List<WcfClient.Common.Entities.Users.User> users)
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Forward))
            {
                return;
            }

            View.DoActionWithWaitCursor(
                () =>
                {
                    var tasksToSend = new List<WcfClient.Common.Entities.Tasks.Task> { View.Task };
                    var idsOfUserWichShouldSeeTask = users.Select(x => x.Id.Value).ToList();

                    _tokenTaskService.ForwardMultipleTokenTasks(tasksToSend, idsOfUserWichShouldSeeTask);
                });


            // Recipients are updated on the server...
            // but on the client as well   
            foreach (var user in users)
            {
                // New recipients are added as non-default, both on the task and in the grid, to
                // mirror the server-side change without reloading the task.
                var taskRecipient = new TaskRecipient { IsDefault = false, User = user };
                View.Task.Recipients.Add(taskRecipient);
                View.AddNewRecipient(taskRecipient);
            }

            // Comments are not reloaded here; AddRecipientToTask does that after the selection
            // shell returns.
            SendTaskSavedEvent();
        }
        #endregion

    }
}
