/*
 * Drives a view that edits a single device task: it loads the task, its protocol comments and its
 * device, and turns the user's button clicks into task-service calls. Each state-changing action
 * first opens a comment shell through the event aggregator, then calls the service, then
 * broadcasts a TaskSavedEvent so other views can refresh. Shell results are read right after
 * Publish returns, so the code relies on the shell filling its parameter before Publish returns.
 * OnViewLoadedAsync must run first: it creates the cancellation source that the async methods use
 * and subscribes to inquiry-task saves. OnViewCleanup removes that subscription.
 */
using Autofac;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Events.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Entities.Devices;
using System.Threading.Tasks;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
    /// <summary>
    /// The presenter for the edit of a task.
    /// </summary>
    public class TaskEditDeviceTaskPresenter : SessionPresenter<ITaskEditDeviceTaskView>, ITaskEditDeviceTaskPresenter
    {
        private readonly ITaskService _taskService;
        private readonly IDeviceTaskService _deviceTaskService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly IComposedDeviceService _composedDeviceService;
        private readonly IDeviceService _deviceService;
        /// <summary>
        /// Created in OnViewLoadedAsync and cancelled by CancelPendingRequests. The methods that
        /// read its Token need the view to have loaded first.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Held suspended while OnViewLoadedAsync assigns the task and device, so any
        /// UpdateViewButtons call made in that window is ignored until the data is complete.
        /// </summary>
        private readonly Suspender _loadingSuspender = new Suspender();

        /// <summary>
        /// The context provider and message service go to the base class, and the provider is also
        /// kept here for user and session lookups.
        /// </summary>
        public TaskEditDeviceTaskPresenter(
            IApplicationContextProvider applicationContextProvider,
            IComposedDeviceService composedDeviceService,
            IDeviceService deviceService,
            IDeviceTaskService deviceTaskService,
            IEventAggregator eventAggregator,
            IShowMessage showMessage,
            ITaskService taskService)
            : base(applicationContextProvider, showMessage)
        {
            _composedDeviceService = composedDeviceService;
            _deviceService = deviceService;
            _taskService = taskService;
            _deviceTaskService = deviceTaskService;
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
        }

        public void CommitTask()
        {
            // The action only runs if the comment shell ended with Yes. That check also stores the
            // entered comment in the task's ProtocolEntryToAdd before the service call.
            if (!GetProtocolEntryForTaskAction(TaskAction.Commit))
            {
                return;
            }

            View.DoActionWithWaitCursor(
                () =>
                {
                    _deviceTaskService.CommitMultipleDeviceTasks(new List<DeviceTask> { View.Task });
                });

            SendTaskSavedEvent();

            // The Task is committed, no one can change the task now, so no need to keep the shell open.
            View.CloseShell(true);
        }

        public async void AddRecipientToTask()
        {
            try
            {
                // Subscribes only for the lifetime of the select-user shell, so
                // UsersSelectedForAddRecipientToTask handles selections made here and none made
                // elsewhere later.
                SessionEventAggregator.GetEvent<UsersSelectedEvent>().Subscribe(UsersSelectedForAddRecipientToTask);

                _eventAggregator.GetEvent<CreateShellEvent>()
                .Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.SelectUserShell,
                    Parameter = CreateSelectUserParameter()
                });

                // Unsubscribed right after Publish, which relies on the selection and the
                // recipient forwarding having finished inside the shell call.
                SessionEventAggregator.GetEvent<UsersSelectedEvent>().Unsubscribe(UsersSelectedForAddRecipientToTask);

                // Reloads the protocol so the entries written while adding recipients show up in
                // the history.
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);

                // Update the buttons, it depends on how many recipients are remaining.
                // Clicking add recipient to task could be the second recipient, so the "remove recipient button" has to become enabled.

                UpdateViewButtons();
            }
            catch (OperationCanceledException)
            {
                // Task cancelled, abort
            }
        }

        /// <summary>
        /// Asks listeners in this session to reload the view, passing the DeviceTask type as the
        /// payload.
        /// </summary>
        public void TriggerRefreshTaskViewEvent()
        {
            SessionEventAggregator.GetEvent<RequestReloadTaskViewEvent>().Publish(typeof(DeviceTask));
        }

        public async void AddTaskProtocol()
        {
            try
            {
                var taskProtocolParameter = new TaskBaseCommentParameter
                {
                    CallingForm = View.ParentFormOrSelf
                };

                _eventAggregator.GetEvent<CreateShellEvent>()
                    .Publish(new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId,
                        ShellName = ShellCreatorNames.TaskComment,
                        Parameter = taskProtocolParameter
                    });

                // This dialog is accepted with Ok, not Yes as in GetProtocolEntryForTaskAction,
                // and an empty comment is treated like a cancel.
                if (taskProtocolParameter.Result != ResultParameter.ResultEnum.Ok || string.IsNullOrEmpty(taskProtocolParameter.Comment))
                {
                    return;
                }

                View.Task.ProtocolEntryToAdd = taskProtocolParameter.Comment;
                _taskService.AddTaskComment(View.Task);

                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);

                // If the view was closed during the reload, no saved event is published for this
                // task.
                if (_cancellationTokenSource.IsCancellationRequested)
                {
                    return;
                }

                _eventAggregator.GetEvent<TaskSavedEvent>().Publish(View.Task);
            }
            catch (OperationCanceledException)
            {
                // Task cancelled, abort
            }
        }

        public void SendTaskToSender()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.ReturnToSender))
            {
                return;
            }

            // Same prompt, service call, event and close sequence as the other workflow actions,
            // but without the wait-cursor wrapper.
            _deviceTaskService.SendMultipleDeviceTasksToSender(new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task> { View.Task });

            SendTaskSavedEvent();

            // The user cant perform any further actions if he has sent the task back to the sender, so no need for the shell anymore
            View.CloseShell(true);
        }

        public void SendTaskToRecipient()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.ReturnToRecipient))
            {
                return;
            }

            View.DoActionWithWaitCursor(
               () =>
               {
                   _deviceTaskService.SendMultipleDeviceTasksToRecipient(new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task> { View.Task });
               });

            SendTaskSavedEvent();

            // The user cant perform any further actions if he has forwarded the task to the recipient, so no need for the shell anymore
            View.CloseShell(true);
        }

        public async void DeleteRecipientFromTask()
        {
            try
            {
                // Three guards run in order: the user confirms the deletion, the recipient needs a
                // database id, and the user enters a protocol comment. Each one can stop the
                // deletion without any service call.
                if (!ShowConfirmDeletion(View.ParentFormOrSelf, new string[] { View.SelectedRecipient.User.UserName }))
                {
                    return;
                }

                if (!View.SelectedRecipient.User.Id.HasValue)
                {
                    return;
                }

                if (!GetProtocolEntryForTaskAction(TaskAction.RemoveRecipient))
                {
                    return;
                }

                // The id is captured before the recipient is removed from the task and the view,
                // because SelectedRecipient is still read below.
                var selectedRecipientId = View.SelectedRecipient.User.Id.Value;

                View.DoActionWithWaitCursor(
                    () =>
                    {
                        _deviceTaskService.RemoveRecipientsMultipleDeviceTasks(
                           new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task> { View.Task },
                           new List<int> { selectedRecipientId });
                    });

                // Keeps the local recipient list and the grid in step with the server without
                // reloading the whole task.
                View.Task.Recipients.Remove(View.SelectedRecipient);
                View.RemoveSelectedRecipient();

                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);

                // Tell everyone which is listening that something has changed
                SendTaskSavedEvent();

                // If the task is deleted for ourself, no further action of the task is available
                // so close the view
                if (selectedRecipientId == _applicationContextProvider.User.LoggedInUser.Id.Value)
                {
                    // Removing yourself leaves nothing for you to do on this task, so the shell
                    // closes after the event is sent.
                    View.CloseShell(true);
                }
            }
            catch (OperationCanceledException)
            {
                // Task cancelled, abort
            }
        }

        public void ToggleTaskReadState(bool markAsUnread)
        {
            if (markAsUnread)
            {
                // The server is updated first, then the local flag, and the saved event carries
                // the updated task to listeners.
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

        public void ShowDeviceDetails()
        {
            // The button does nothing when no device was found or the device has no id, for
            // example when the task's device is missing from the lookup.
            if (View.Device == null || !View.Device.Id.HasValue)
            {
                return;
            }

            _eventAggregator.GetEvent<CreateShellEvent>()
            .Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DeviceDetailShell,
                Parameter = new DeviceDetailParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    DeviceIdToLoad = View.Device.Id.Value,
                    ReadOnly = true
                }
            });
        }

        public void Close()
        {
            View.CloseShell(false);
        }

        /// <summary>
        /// Follows the same pattern as CommitTask, using the Cancel protocol action and the cancel
        /// service call.
        /// </summary>
        public void CancelTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Cancel))
            {
                return;
            }

            View.DoActionWithWaitCursor(
                () =>
                {
                    _deviceTaskService.CancelMultipleDeviceTasks(new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task> { View.Task });
                });

            SendTaskSavedEvent();

            // The Task is canceled, no one can commit this task anymore, because the task is cancel and the device moved on (in workflow), so theres no need to keep the shell open.
            View.CloseShell(true);
        }

        public async System.Threading.Tasks.Task OnViewLoadedAsync()
        {
            // A fresh source is made on every load, so a view that is loaded again is not affected
            // by an earlier cancel.
            _cancellationTokenSource = new CancellationTokenSource();

            RegisterEvents();

            try
            {
                using (_loadingSuspender.Suspend())
                {
                    var parameter = (TaskEditDeviceTaskParameter)Parameter;

                    // The passed-in task is shown first so its DeviceId can be used for the device
                    // preview while the full task is fetched.
                    View.Task = parameter.Task;
                    _composedDeviceService.GetComposedDevicePreviewForDetailControlAndAssignIfExists(View.Task.DeviceId, c => { View.Device = c; });
                    // Replaces the passed-in copy with the server's current version, cast to
                    // DeviceTask.
                    View.Task = (DeviceTask)await _taskService.GetTaskByIdAsync(parameter.Task.Id.Value, _cancellationTokenSource.Token);

                    // Stops before comments and device are loaded if the view was cancelled during
                    // the fetch. UpdateViewButtons is then also skipped.
                    if (_cancellationTokenSource.IsCancellationRequested)
                    {
                        return;
                    }

                    await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                    await SetDeviceIfItExistsAsync(_cancellationTokenSource.Token);

                    // When logged in as another user, opening the task does not mark it as read
                    // for that user. Otherwise the server call runs in the background and is not
                    // awaited.
                    if (!_applicationContextProvider.User.IsLoginAs) {
                        MarkTaskAsReadAsync(_cancellationTokenSource.Token).FireAndForget();
                    }
                }

                // Runs after the suspender is released, so the buttons are set once from the fully
                // loaded task.
                UpdateViewButtons();
            }
            catch (OperationCanceledException)
            {
                // Task cancelled, abort
            }
        }

        public void ShowAccompanyingInquiryTasks()
        {
            // Uses the first session's id rather than View.CurrentSessionId, unlike the other
            // shell requests here.
            _eventAggregator.GetEvent<CreateShellEvent>()
            .Publish(new CreateShellRequest
            {
                SessionId = _applicationContextProvider.SessionManager.GetFirstSession().SessionId,
                ShellName = ShellCreatorNames.ShowAccompanyingInquiryTasks,
                Parameter = new ShowAccompanyingInquiryTasksParameter()
                {
                    CallingForm = View.ParentFormOrSelf,
                    InquiredTask = View.Task
                }
            });
        }

        public void UpdateViewButtons()
        {
            // Returns early during loading, when View.Task may still be the passed-in copy without
            // server data.
            if (_loadingSuspender.IsSuspended)
            {
                return;
            }

            View.EnableCommitButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsCommittingAllowed));
            View.EnableCancelButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsCancelingAllowed));
            // The add-recipient button and the inquiry button both depend on
            // IsAddingInquiryTaskAllowed.
            View.EnableAddRecipientToTaskButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsAddingInquiryTaskAllowed));
            // Depends on the selected recipient and the recipient count, so it has to be
            // re-evaluated whenever the selection or the recipients change.
            View.EnableDeleteRecipientToTaskButton(SelectedTaskRecipientCanBeDeleted());
            View.EnableInquiryTaskButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsAddingInquiryTaskAllowed));
            View.EnableSendToSenderButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsSendingToSenderAllowed));
            View.EnableSendToRecipientButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsForwardingToNodeAllowed));
            View.EnableAddProtocolButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingCommentAllowed));
            View.EnableReadUnreadTaskButton(true);
            View.EnableShowDeviceButton(true);
            // There is nothing to save in this view, since every action commits straight to the
            // server, so save-and-close always stays disabled.
            View.EnableSaveAndCloseButton(false);
        }

        public void CreateInquiryTask()
        {
            _eventAggregator.GetEvent<CreateShellEvent>()
            .Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.TaskInquiryTask,
                Parameter = new TaskInquiryTaskParameter()
                {
                    CallingForm = View.ParentFormOrSelf,
                    InquiredTask = View.Task
                }
            });
        }

        public void CancelPendingRequests()
        {
            // Makes pending awaits throw OperationCanceledException, which each async handler
            // catches and then stops.
            _cancellationTokenSource.Cancel();
        }

        public override void OnViewCleanup()
        {
            UnregisterEvents();
            base.OnViewCleanup();
        }

        private void RegisterEvents()
        {
            // Paired with UnregisterEvents in OnViewCleanup so that the handler for this presenter
            // does not outlive its view.
            _eventAggregator.GetEvent<InquiryTaskSavedEvent>().Subscribe(InquiryTaskSaved);
        }

        private void UnregisterEvents()
        {
            _eventAggregator.GetEvent<InquiryTaskSavedEvent>().Unsubscribe(InquiryTaskSaved);
        }

        private async void InquiryTaskSaved(int taskId)
        {
            try
            {
                // The event is published for every saved inquiry task, so only those whose id
                // matches this task reload the comments.
                if (taskId != View.Task.Id.Value)
                {
                    return;
                }

                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
                // Task cancelled, abort
            }
        }

        private async System.Threading.Tasks.Task MarkTaskAsReadAsync(CancellationToken cancellationToken)
        {
            // Only after the server call succeeds is the local flag cleared and the saved event
            // published. A cancel skips both.
            await _taskService.MarkTaskAsReadAsync(View.Task.Id.Value, cancellationToken).WithCancellation(cancellationToken);
            View.Task.IsUnread = false;
            SendTaskSavedEvent();
        }

        private void SendTaskSavedEvent()
        {
            _eventAggregator.GetEvent<TaskSavedEvent>().Publish(View.Task);
        }

        private bool GetProtocolEntryForTaskAction(TaskAction taskAction)
        {
            // Opens the comment shell for the given action with the Cancel button hidden. The
            // caller goes ahead only if the user answered Yes.
            var taskProtocolParameter = new TaskProtocolParameter
            {
                CallingForm = View.ParentFormOrSelf,
                TaskAction = taskAction,
                NotAllowedResultButtons = new List<ResultParameter.ResultEnum>()
                {
                    ResultParameter.ResultEnum.Cancel // We dont support the cancel button in this context
                }
            };

            _eventAggregator.GetEvent<CreateShellEvent>()
                .Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.TaskComment,
                    Parameter = taskProtocolParameter
                });

            // Any result other than Yes, including closing the dialog, means the action is
            // abandoned and the comment is discarded.
            if (taskProtocolParameter.Result != ResultParameter.ResultEnum.Yes)
            {
                return false;
            }

            View.Task.ProtocolEntryToAdd = taskProtocolParameter.Comment;

            return true;
        }

        private SelectUserParameter CreateSelectUserParameter()
        {
            return new SelectUserParameter
            {
                CallingForm = View.ParentFormOrSelf,
                GridSelectionMode = GridSelectionMode.MultiSelectionMode,
                UsersWhichAreAlreadySelectedByUserName = new List<string>(View.Task.ToUsers.Replace(" ", string.Empty).Split(';')),
                LimitManufacturerManagersToManufacturers = View.Device != null ? new List<int> { View.Device.ManufacturerId } : new List<int>()
            };
        }

        private async System.Threading.Tasks.Task LoadTaskCommentsAsync(int taskId, CancellationToken cancellationToken)
        {
            // Both the service task and the wait honour the token, so a cancel ends the load with
            // OperationCanceledException.
            var comments = await _taskService.GetProtocolEntriesForTaskAsync(taskId, cancellationToken).WithCancellation(cancellationToken);

            // The task and the protocol history view get the same copied list, and a null result
            // becomes an empty one.
            View.Task.TaskComments = comments.EmptyListIfNull().ToList();
            View.ProtocolHistory = View.Task.TaskComments;
        }

        private async System.Threading.Tasks.Task SetDeviceIfItExistsAsync(CancellationToken cancellationToken)
        {
            var task = View.Task;

            // A task with a TaskDevice snapshot loads the composed device. A task without one
            // loads the last history entry for its DeviceId.
            var currentDevice = task.TaskDevice != null
                ? (await _composedDeviceService.GetComposedDeviceWithPureDeviceDataAsync(task.DeviceId, cancellationToken).WithCancellation(cancellationToken))
                : (await _deviceService.GetLastDeviceHistoryEntryByDeviceIdAsync(task.DeviceId, cancellationToken).WithCancellation(cancellationToken));

            // A null result keeps the preview device assigned during load instead of clearing it.
            if (currentDevice != null)
            {
                View.Device = currentDevice;
            }

            // It have to be checked if the TaskDevice is null not the CurrentDevice.
            // If the TaskDevice is not null, it was a Snapshot Device, which removed from the stock
            // and which is not available in the Stock anymore (e.g. Sold out or integration case).
            // If we would check the CurrentDevice, this would be null but it would not mean
            // that there are no devices with the same revision number. Because with the unique
            // revision number it could be that a snapshot exists in the history.
            if (task.TaskDevice == null)
            {
                View.HideAdditionalDeviceGridContextMenuEntries();
            }
        }

        private bool SelectedTaskRecipientCanBeDeleted()
        {
            // Looks up the logged-in user's own recipient entry, which is null if they are not a
            // recipient, and passes it to the permission check together with the selection and the
            // count.
            TaskRecipient taskRecipient = View.Task.Recipients.FirstOrDefault(r => r.User.Id == _applicationContextProvider.User.Id);

            return Lanvolia.WcfClient.Presenter.PermissionHelper.Tasks.HasPermissionForTaskRecipients.Remove(View.Task, View.SelectedRecipient, View.RecipientsCount, taskRecipient);
        }

        /// <summary>
        /// Called from inside the select-user shell via UsersSelectedEvent, so the protocol comment
        /// dialog opens before that shell returns.
        /// </summary>
        private void UsersSelectedForAddRecipientToTask(List<User> users)
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.AddRecipients))
            {
                return;
            }

            View.DoActionWithWaitCursor(
                () =>
                {
                    // One forward call adds all selected users. users.ToList() passes a copy of
                    // the list to the service.
                    _deviceTaskService.ForwardMultipleDeviceTasks(new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task> { View.Task }, users.ToList());
                });

            foreach (var user in users)
            {
                // New recipients are added locally as non-default entries, and both the task model
                // and the view grid receive each one.
                var recipient = new TaskRecipient()
                {
                    IsDefault = false,
                    User = user
                };

                View.Task.Recipients.Add(recipient);
                View.AddNewRecipient(recipient);
            }

            // Sent once after all users are added, not once per recipient.
            SendTaskSavedEvent();
        }
    }
}
