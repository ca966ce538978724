/*
 * Drives the edit dialog for an inquiry task. On load it fetches a fresh copy of the task, its
 * protocol history and the task it inquires about, then enables buttons from the task's allowed
 * functions. Each workflow action (commit, cancel, send back, add or remove recipients) first
 * opens a protocol-comment dialog, then calls the inquiry service with a one-element list, updates
 * the view and publishes TaskSavedEvent so other views refresh. Child dialogs are opened by
 * publishing CreateShellEvent, and their results are read from the parameter object as soon as
 * Publish returns. One CancellationTokenSource, created on load, is shared by every later
 * asynchronous reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Tasks;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;
using Microsoft.Practices.Prism.Events;
using Evlevel.Common.Extensions;
using Task = Lanvolia.WcfClient.Common.Entities.Tasks.Task;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
    /// <summary>
    /// View-bound presenter; View.Task is the shared state that every action reads and mutates, so
    /// it must be set by OnViewLoadedAsync before any other member is used.
    /// </summary>
    public class TaskEditInquiryTaskPresenter : SessionPresenter<ITaskEditInquiryTaskView>, ITaskEditInquiryTaskPresenter
    {
        private readonly ITaskService _taskService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly IInquiryTaskService _inquiryTaskService;
        /// <summary>
        /// Created in OnViewLoadedAsync and reused by later comment reloads; CancelPendingRequests
        /// cancels it, after which those reloads end in OperationCanceledException and are
        /// swallowed.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Suspended for the whole load so that UpdateViewButtons ignores calls made while
        /// View.Task and InquiredTask are still being filled in.
        /// </summary>
        private readonly Suspender _loadingSuspender = new Suspender();

        /// <summary>
        /// The context provider goes both to the base class and to a field, because this class
        /// reads the current user from it directly.
        /// </summary>
        public TaskEditInquiryTaskPresenter(IApplicationContextProvider applicationContextProvider, IEventAggregator eventAggregator, IInquiryTaskService inquiryTaskService, IShowMessage showMessage, ITaskService taskService) : base(applicationContextProvider, showMessage)
        {
            this._taskService = taskService;
            this._applicationContextProvider = applicationContextProvider;
            this._eventAggregator = eventAggregator;
            this._inquiryTaskService = inquiryTaskService;
        }

        public void CommitTask()
        {
            var taskAction = TaskAction.Commit;

            // The protocol dialog comes before the service call because it stores the comment on
            // View.Task.ProtocolEntryToAdd, which is sent along with the task; a Cancel result
            // aborts the whole action.
            if (!GetProtocolEntryForTaskAction(taskAction))
            {
                return;
            }

            View.DoActionWithWaitCursor(() =>
            {
                this._inquiryTaskService.CommitMultipleInquiryTasks(new List<InquiryTask> { View.Task });
            });

            // Published before closing so that list views update even though this dialog is going
            // away; true tells the shell that something changed.
            SendTaskSavedEvent();

            View.CloseShell(true);
        }

        public void TriggerRefreshTaskViewEvent()
        {
            // Goes through the session-scoped aggregator, not the global one, so only views of the
            // current session reload; the payload is the DeviceTask type.
            SessionEventAggregator.GetEvent<RequestReloadTaskViewEvent>().Publish(typeof(DeviceTask));
        }

        /// <summary>
        /// async void: any exception other than OperationCanceledException escapes to the UI
        /// synchronization context rather than to a caller.
        /// </summary>
        public async void AddTaskProtocol()
        {
            try
            {
                var taskProtocolParameter = new TaskBaseCommentParameter
                {
                    CallingForm = View.ParentFormOrSelf
                };

                this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.TaskComment,
                    Parameter = taskProtocolParameter
                });

                // Stricter than GetProtocolEntryForTaskAction: only an Ok result with a non-empty
                // comment continues, so closing the dialog or leaving it blank adds nothing.
                if (taskProtocolParameter.Result != ResultParameter.ResultEnum.Ok || string.IsNullOrEmpty(taskProtocolParameter.Comment))
                {
                    return;
                }

                View.Task.ProtocolEntryToAdd = taskProtocolParameter.Comment;
                this._taskService.AddTaskComment(View.Task);

                // Reloads the history from the server so the new entry appears with the fields the
                // server assigns; this needs _cancellationTokenSource, so OnViewLoadedAsync must
                // have run first.
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);

                this._eventAggregator.GetEvent<TaskSavedEvent>().Publish(View.Task);
            }
            catch (OperationCanceledException)
            {
                // Operation cancelled - do nothing
            }
        }

        public void SendTaskToSender()
        {
            var taskAction = TaskAction.ReturnToSender;

            if (!GetProtocolEntryForTaskAction(taskAction))
            {
                return;
            }

            // Unlike the other actions this call runs without a wait cursor; the flow is otherwise
            // the same: protocol entry, service call, saved event, close.
            this._inquiryTaskService.SendMultipleInquiryTasksToSender(new List<Task> { View.Task });
            SendTaskSavedEvent();

            View.CloseShell(true);
        }

        public void SendTaskToRecipient()
        {
            var taskAction = TaskAction.ReturnToRecipient;
            if (!GetProtocolEntryForTaskAction(taskAction))
            {
                return;
            }

            View.DoActionWithWaitCursor(() =>
            {
                this._inquiryTaskService.SendMultipleInquiryTasksToRecipient(new List<Task> { View.Task });
            });

            SendTaskSavedEvent();

            View.CloseShell(true);
        }

        /// <summary>
        /// The server call comes first and the local IsUnread flag only mirrors it, so if the call
        /// throws the view state stays unchanged.
        /// </summary>
        public void ToggleTaskReadState(bool markAsUnread)
        {
            if (markAsUnread)
            {
                this._taskService.MarkTaskAsUnread(View.Task.Id.Value);
                View.Task.IsUnread = true;
            }
            else
            {
                this._taskService.MarkTaskAsRead(View.Task.Id.Value);
                View.Task.IsUnread = false;
            }

            SendTaskSavedEvent();
        }

        public void Close()
        {
            // false tells the shell that nothing was changed, unlike the workflow actions, which
            // close with true.
            View.CloseShell(false);
        }

        public void CancelTask()
        {
            var taskAction = TaskAction.Cancel;

            if (!GetProtocolEntryForTaskAction(taskAction))
            {
                return;
            }

            View.DoActionWithWaitCursor(() =>
            {
                this._inquiryTaskService.CancelMultipleInquiryTasks(new List<Task> { View.Task });
            });

            SendTaskSavedEvent();

            View.CloseShell(true);
        }

        /// <summary>
        /// Order matters: the parameter's task is shown at once, then replaced by the server copy,
        /// whose comments, inquired task and read state follow. A task that is not an InquiryTask
        /// makes the cast throw.
        /// </summary>
        public async System.Threading.Tasks.Task OnViewLoadedAsync()
        {
            // Each load gets a new source; CancelPendingRequests and all later reloads use this
            // instance.
            _cancellationTokenSource = new CancellationTokenSource();

            try
            {
                // Disposing the suspender at the end of the using block, including on the early
                // returns, re-enables UpdateViewButtons; the early returns still skip the explicit
                // refresh below.
                using (_loadingSuspender.Suspend())
                {
                    var parameter = (TaskEditInquiryTaskParameter)this.Parameter;
                    View.Task = parameter.Task;
                    View.Task = (InquiryTask) await _taskService.GetTaskByIdAsync(parameter.Task.Id.Value, _cancellationTokenSource.Token);

                    // Checked after each round of awaits so a dialog that was closed meanwhile
                    // does not go on to touch its view.
                    if (_cancellationTokenSource.IsCancellationRequested)
                    {
                        return;
                    }

                    await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                    View.InquiredTask = await _taskService.GetTaskByIdAsync(View.Task.InquiredTaskId, _cancellationTokenSource.Token);

                    if (_cancellationTokenSource.IsCancellationRequested)
                    {
                        return;
                    }

                    // When a user is logged in as someone else, opening the task does not mark it
                    // read for that user.
                    if (!_applicationContextProvider.User.IsLoginAs)
                    {
                        // Not awaited, so the dialog finishes loading without waiting for the
                        // read-state round trip.
                        MarkTaskAsReadAsync(_cancellationTokenSource.Token).FireAndForget();
                    }
                }

                // Runs after the suspender is released; a call inside the using block would return
                // without doing anything.
                UpdateViewButtons();
            }
            catch (OperationCanceledException)
            {
                // Operation cancelled - do nothing
            }
        }

        public void CancelPendingRequests()
        {
            // Throws NullReferenceException if called before OnViewLoadedAsync has created the
            // source.
            _cancellationTokenSource.Cancel();
        }

        public void UpdateViewButtons()
        {
            // During loading, View.Task may still be the parameter copy without the server's
            // allowed functions, so button state is not computed from it.
            if (_loadingSuspender.IsSuspended)
            {
                return;
            }

            // Each workflow button reflects one flag from the server-supplied
            // AllowedTaskFunctions; deleting a recipient is instead decided from the current
            // selection by the permission helper.
            View.EnableCommitButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsCommittingAllowed));
            View.EnableCancelButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsCancelingAllowed));
            View.EnableSendToSenderButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsSendingToSenderAllowed));
            View.EnableSendToRecipientButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsSendingToRecipientAllowed));
            View.EnableAddProtocolButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingCommentAllowed));
            View.EnableAddRecipientToTaskButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsAddingRecipientsAllowed));
            View.EnableDeleteRecipientToTaskButton(SelectedTaskRecipientCanBeDeleted());
            View.EnableShowOriginalTaskButton(true);
            View.EnableReadUnreadTaskButton(true);
            // Always disabled because changes in this dialog are saved by the individual actions,
            // not by a single save.
            View.EnableSaveAndCloseButton(false);
        }

        public void ShowTaskDetailView()
        {
            // Compares exact runtime types, so a subclass of one of these task types matches no
            // branch and nothing opens; an unlisted type also opens nothing.
            Type taskType = View.InquiredTask.GetType();

            if (taskType == typeof(AddDeviceToMflTask))
            {
                this.ShowEditRequestAddDeviceToMflTaskShell((AddDeviceToMflTask)View.InquiredTask);
            }
            else if (taskType == typeof(AddDeviceToProjectTask))
            {
                this.ShowEditRequestAddDeviceToProjectTask((AddDeviceToProjectTask)View.InquiredTask);
            }
            else if (taskType == typeof(DeviceTask))
            {
                this.ShowEditDeviceTaskShell((DeviceTask)View.InquiredTask);
            }
            else if (taskType == typeof(QSCheckTask))
            {
                this.ShowEditQsTaskShell((QSCheckTask)View.InquiredTask);
            }
            else if (taskType == typeof(RequestDeviceTask))
            {
                this.ShowEditRequestNewDeviceTaskShell((RequestDeviceTask)View.InquiredTask);
            }
            else if (taskType == typeof(RequestManufacturerTask))
            {
                this.ShowEditRequestNewManufacturerTaskShell((RequestManufacturerTask)View.InquiredTask);
            }
            else if (taskType == typeof(RequestNodePermissionTask))
            {
                this.ShowEditRequestNodePermissionsTaskShell((RequestNodePermissionTask)View.InquiredTask);
            }
            else if (taskType == typeof(TokenTask))
            {
                this.ShowEditTokenTaskShell((TokenTask)View.InquiredTask);
            }
            else if (taskType == typeof(PartsListNotificationTask))
            {
                this.ShowEditPartsListNotificationTaskShell((PartsListNotificationTask)View.InquiredTask);
            }
        }

        public async void DeleteRecipientFromTask()
        {
            try
            {
                // The deletion confirmation is shown first; a recipient whose user has no Id is
                // then skipped without contacting the server.
                if (!ShowConfirmDeletion(View.ParentFormOrSelf, new string[] { View.SelectedRecipient.User.UserName }) || !View.SelectedRecipient.User.Id.HasValue)
                {
                    return;
                }

                var taskAction = TaskAction.RemoveRecipient;

                if (!GetProtocolEntryForTaskAction(taskAction))
                {
                    return;
                }

                // Captured before the selection is removed from the view, because the self-removal
                // check below still needs it.
                int recipientId = View.SelectedRecipient.User.Id.Value;

                View.DoActionWithWaitCursor(() =>
                {
                    _inquiryTaskService.RemoveRecipientsMultipleInquiryTasks(new List<Task> { View.Task }, new List<int> { recipientId });
                });

                // Simulate update of Recipient-List
                View.Task.Recipients.Remove(View.SelectedRecipient);
                // The local list and the grid are edited to match what the server did, instead of
                // reloading the task.
                View.RemoveSelectedRecipient();

                // The server writes a protocol entry for the removal, so the history is reloaded
                // to show it.
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);

                SendTaskSavedEvent();

                // Close TaskEditView when Recipient was removed by login as task recipient (so he maybe hasn't permission for deleting recipient next time)
                if (recipientId == _applicationContextProvider.User.LoggedInUser.Id.Value)
                {
                    View.CloseShell(true);
                }
            }
            catch (OperationCanceledException)
            {
                // Operation cancelled - do nothing
            }
        }

        public async void AddRecipientToTask()
        {
            try
            {
                // Subscribed only while the selection shell is open: the UsersSelectedEvent raised
                // inside Publish reaches UsersSelectedForAddRecipientToTask, and unsubscribing
                // afterwards keeps later selections in the session from adding recipients to this
                // task.
                SessionEventAggregator.GetEvent<UsersSelectedEvent>().Subscribe(this.UsersSelectedForAddRecipientToTask);

                this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.SelectUserShell,
                    Parameter = CreateSelectUserParameter()
                });

                SessionEventAggregator.GetEvent<UsersSelectedEvent>().Unsubscribe(this.UsersSelectedForAddRecipientToTask);

                // The history and button states are refreshed even when no users were selected,
                // since the handler may or may not have run.
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                UpdateViewButtons();
            }
            catch (OperationCanceledException)
            {
                // Operation cancelled - do nothing
            }
        }

        private bool SelectedTaskRecipientCanBeDeleted()
        {
            // The current user's own recipient entry, or null when they are not a recipient, is
            // passed to the permission helper together with the selected recipient and the
            // recipient count.
            var recipient = View.Task.Recipients.FirstOrDefault(r => r.User.Id == this._applicationContextProvider.User.Id);
            return PermissionHelper.Tasks.HasPermissionForTaskRecipients.Remove(View.Task, View.SelectedRecipient, View.RecipientsCount, recipient);
        }

        private async System.Threading.Tasks.Task MarkTaskAsReadAsync(CancellationToken cancellationToken)
        {
            // Wrapped with WithCancellation on the same token; on cancellation the flag and event
            // below are skipped, and any exception stays inside the fire-and-forget task started
            // on load.
            await _taskService.MarkTaskAsReadAsync(View.Task.Id.Value, cancellationToken).WithCancellation(cancellationToken);
            // Only set after the server call succeeds, then published so task lists can drop their
            // unread marker.
            View.Task.IsUnread = false;
            SendTaskSavedEvent();
        }

        private void SendTaskSavedEvent()
        {
            this._eventAggregator.GetEvent<TaskSavedEvent>().Publish(View.Task);
        }

        /// <summary>
        /// Returns false only for Cancel; any other result continues, with a null or empty comment
        /// stored on the task as-is. The Ok button is passed as not allowed in this dialog.
        /// </summary>
        private bool GetProtocolEntryForTaskAction(TaskAction taskAction)
        {
            var taskProtocolParameter = new TaskProtocolParameter
            {
                CallingForm = View.ParentFormOrSelf,
                TaskAction = taskAction,
                NotAllowedResultButtons = new List<ResultParameter.ResultEnum>() { ResultParameter.ResultEnum.Ok }
            };

            this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.TaskComment,
                Parameter = taskProtocolParameter
            });

            // The dialog is expected to have been shown and closed inside Publish, since Result is
            // read as soon as Publish returns.
            if (taskProtocolParameter.Result == ResultParameter.ResultEnum.Cancel)
            {
                return false;
            }

            // This sets only the pending entry on View.Task; the calling action's service call is
            // what sends it.
            View.Task.ProtocolEntryToAdd = taskProtocolParameter.Comment;

            return true;
        }

        private async System.Threading.Tasks.Task LoadTaskCommentsAsync(int taskId, CancellationToken cancellationToken)
        {
            // A null result from the service becomes an empty list below, so the view is never
            // bound to null.
            var taskComments = await _taskService.GetProtocolEntriesForTaskAsync(taskId, cancellationToken).WithCancellation(cancellationToken);

            View.Task.TaskComments = taskComments.EmptyListIfNull().ToList();

            // The view is given the same list that is stored on the task, so both show the same
            // history.
            View.ProtocolHistory = View.Task.TaskComments;
        }

        /// <summary>
        /// Each Show* helper below differs only in its parameter type and shell name; the shell
        /// receives the inquired task instance as loaded, and the dialog that opens is chosen by
        /// the name.
        /// </summary>
        private void ShowEditQsTaskShell(QSCheckTask task)
        {
            var parameter = new TaskEditQsTaskParameter { CallingForm = View.ParentFormOrSelf, Task = task };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.EditQsTask,
                Parameter = parameter
            });
        }

        private void ShowEditDeviceTaskShell(DeviceTask task)
        {
            var parameter = new TaskEditDeviceTaskParameter { CallingForm = View.ParentFormOrSelf, Task = task };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.EditDeviceTask,
                Parameter = parameter
            });
        }

        private void ShowEditRequestAddDeviceToMflTaskShell(AddDeviceToMflTask task)
        {
            var parameter = new TaskEditAddDeviceToMflTaskParameter { CallingForm = View.ParentFormOrSelf, Task = task };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.EditAddDeviceToMflTask,
                Parameter = parameter
            });
        }

        private void ShowEditRequestAddDeviceToProjectTask(AddDeviceToProjectTask task)
        {
            var parameter = new TaskEditAddDeviceToProjectTaskParameter { CallingForm = View.ParentFormOrSelf, Task = task };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.EditAddDeviceToProjectTask,
                Parameter = parameter
            });
        }

        private void ShowEditRequestNewDeviceTaskShell(RequestDeviceTask task)
        {
            var parameter = new TaskEditRequestNewDeviceParameter { CallingForm = View.ParentFormOrSelf, Task = task };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.EditRequestNewDeviceTask,
                Parameter = parameter
            });
        }

        private void ShowEditRequestNewManufacturerTaskShell(RequestManufacturerTask task)
        {
            var parameter = new TaskEditRequestNewManufacturerParameter { CallingForm = View.ParentFormOrSelf, Task = task };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.EditRequestNewManufacturerTask,
                Parameter = parameter
            });
        }

        private void ShowEditRequestNodePermissionsTaskShell(RequestNodePermissionTask task)
        {
            var parameter = new TaskEditRequestNodePermissionsParameter { CallingForm = View.ParentFormOrSelf, Task = task };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.EditRequestNodePermissionsTask,
                Parameter = parameter
            });
        }

        private void ShowEditTokenTaskShell(TokenTask task)
        {
            var parameter = new TaskEditTokenTaskParameter { CallingForm = View.ParentFormOrSelf, Task = task };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.EditTokenTask,
                Parameter = parameter
            });
        }

        private void ShowEditPartsListNotificationTaskShell(PartsListNotificationTask task)
        {
            var parameter = new TaskEditPartsListNotificationTaskParameter() { CallingForm = View.ParentFormOrSelf, Task = task };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.EditPartsListNotificationTask,
                Parameter = parameter
            });
        }

        private SelectUserParameter CreateSelectUserParameter()
        {
            var parameter = new SelectUserParameter();
            parameter.CallingForm = View.ParentFormOrSelf;
            parameter.GridSelectionMode = GridSelectionMode.MultiSelectionMode;
            // ToUsers holds names separated by semicolons; every space is removed before
            // splitting, so "anna; ben" becomes ["anna", "ben"] and an empty string becomes a
            // single empty entry.
            parameter.UsersWhichAreAlreadySelectedByUserName = new List<string>(View.Task.ToUsers.Replace(" ", string.Empty).Split(';'));

            return parameter;
        }

        /// <summary>
        /// Called while the user selection shell is open, through the subscription made in
        /// AddRecipientToTask; cancelling the protocol dialog drops the whole selection.
        /// </summary>
        private void UsersSelectedForAddRecipientToTask(List<User> users)
        {
            var taskAction = TaskAction.AddRecipients;
            if (!GetProtocolEntryForTaskAction(taskAction))
            {
                return;
            }

            View.DoActionWithWaitCursor(() =>
            {
                // All selected users are forwarded in one call, using the protocol entry that was
                // just stored on the task.
                _inquiryTaskService.ForwardMultipleInquiryTasks(new List<Task> { View.Task }, users);
            });

            // Simulate update of Recipient-List
            foreach (var user in users)
            {
                // New entries are never marked as default; they mirror the server update so that
                // the grid and View.Task.Recipients stay in step without a reload.
                var recipient = new TaskRecipient
                {
                    IsDefault = false,
                    User = user
                };
                View.Task.Recipients.Add(recipient);
                View.AddNewRecipient(recipient);
            }

            // Published once after all recipients have been added, not once per user.
            this.SendTaskSavedEvent();
        }
    }
}
