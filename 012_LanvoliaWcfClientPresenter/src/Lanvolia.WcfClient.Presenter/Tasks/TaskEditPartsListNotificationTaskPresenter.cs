/*
 * Drives an edit dialog for one parts-list notification task. It loads the task, its protocol
 * comments and its parts list, then enables buttons from the task's allowed functions.
 * State-changing actions first ask for a protocol entry in a dialog opened through
 * CreateShellEvent, store it on the task and call the notification service with a one-element
 * list. They then publish TaskSavedEvent and most of them close the shell. OnViewLoadedAsync must
 * run first: it creates the cancellation source used by every later reload and subscribes to
 * InquiryTaskSavedEvent, which OnViewCleanup removes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Tasks;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;
using Microsoft.Practices.Prism.Events;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
    public class TaskEditPartsListNotificationTaskPresenter : SessionPresenter<ITaskEditPartsListNotificationTaskView>, ITaskEditPartsListNotificationTaskPresenter
    {
        private readonly ITaskService _taskService;
        private readonly IPartsListNotificationTaskService _partsListNotificationTaskService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IPartsListService _partsListService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// While a Suspend() scope is open, IsSuspended is true and UpdateViewButtons returns
        /// without touching the view, so buttons are not set from a half-loaded task.
        /// </summary>
        private readonly Suspender _loadingSuspender = new Suspender();
        /// <summary>
        /// Null until OnViewLoadedAsync has fetched it by the task's PartsListId; it is then handed
        /// unchanged to the parts-list shells.
        /// </summary>
        private PartsList _partsList;
        /// <summary>
        /// Created anew in each OnViewLoadedAsync and shared by every async reload, so
        /// CancelPendingRequests cancels all of them at once; it is null before the first load.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;


        public TaskEditPartsListNotificationTaskPresenter(ITaskService taskService, IPartsListNotificationTaskService partsListNotificationTaskService, IApplicationContextProvider applicationContextProvider, IPartsListService partsListService, IShowMessage showMessage, IEventAggregator eventAggregator)
            : base(applicationContextProvider, showMessage)
        {
            _taskService = taskService;
            _partsListNotificationTaskService = partsListNotificationTaskService;
            _applicationContextProvider = applicationContextProvider;
            _partsListService = partsListService;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// The service call runs only if the protocol dialog returns Yes, and by then the entry is
        /// stored on the task's ProtocolEntryToAdd. Closing with true reports a change to the
        /// caller, unlike Close.
        /// </summary>
        public void CommitTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Commit))
            {
                return;
            }

            // wait cursor until PartsListNotificationTask commited
            View.DoActionWithWaitCursor(() =>
            {
                _partsListNotificationTaskService.CommitMultiplePartsListNotificationTasks(new List<PartsListNotificationTask>
                {
                    View.Task
                });
            });

            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        /// <summary>
        /// Same sequence as CommitTask (protocol entry, batched service call under a wait cursor,
        /// TaskSavedEvent, close with true), but rejecting the task.
        /// </summary>
        public void RejectTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Reject))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => { _partsListNotificationTaskService.RejectMultiplePartsListNotificationTasks(new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task> { View.Task }); });

            SendTaskSavedEvent();

            View.CloseShell(true);
        }

        /// <summary>
        /// The select-user dialog answers through UsersSelectedEvent, so the handler is subscribed
        /// only while that shell is open. Unsubscribing right after Publish keeps later user
        /// selections elsewhere in the session from forwarding this task.
        /// </summary>
        public async void AddRecipientToTask()
        {
            try
            {
                SessionEventAggregator
                    .GetEvent<UsersSelectedEvent>()
                    .Subscribe(UsersSelectedForAddRecipientToTask);

                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.SelectUserShell,
                    Parameter = CreateSelectUserParameter()
                });
                SessionEventAggregator
                    .GetEvent<UsersSelectedEvent>()
                    .Unsubscribe(UsersSelectedForAddRecipientToTask);

                // Comments are reloaded even when no users were chosen, so the protocol history
                // also shows any entry the forward added.
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                UpdateViewButtons();
            }
            catch (OperationCanceledException)
            {
                // operation canceled so therefore nothing to refresh in UI
            }
        }

        /// <summary>
        /// Publishes the task type rather than an id, so listeners in this session reload whatever
        /// shows parts-list notification tasks.
        /// </summary>
        public void TriggerRefreshTaskViewEvent()
        {
            SessionEventAggregator.GetEvent<RequestReloadTaskViewEvent>().Publish(typeof(PartsListNotificationTask));
        }

        /// <summary>
        /// Passes _partsList as loaded; before OnViewLoadedAsync finishes it is still null.
        /// </summary>
        public void ShowPartsListItemsForPartsList()
        {
            _eventAggregator.GetEvent<CreateShellEvent>()
                .Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.ShowItemsForPartsList,
                    Parameter = new ShowPartsListItemsForPartsListParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        PartsList = _partsList
                    }
                });
        }

        /// <summary>
        /// Both flags are false, so the detail view opens read-only and cannot be switched into
        /// editing.
        /// </summary>
        public void ShowPartsListDetailView()
        {
            _eventAggregator.GetEvent<CreateShellEvent>()
                .Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.PartsListDetail,
                    Parameter = new PartsListDetailParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        PartsList = _partsList,
                        EditMode = false,
                        AllowSwitchEditMode = false
                    }
                });
        }

        /// <summary>
        /// Unlike the task actions, this uses the TaskBaseComment shell, accepts an Ok result and
        /// changes no task state; it only appends a comment.
        /// </summary>
        public async void AddTaskProtocol()
        {
            try
            {
                // open select protocol entry view
                var taskBaseCommentParameter = new TaskBaseCommentParameter
                {
                    CallingForm = View.ParentFormOrSelf
                };

                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.TaskBaseComment,
                    Parameter = taskBaseCommentParameter
                });

                // Nothing is saved if the dialog was not confirmed with Ok or the comment is null
                // or empty.
                if (taskBaseCommentParameter.Result != ResultParameter.ResultEnum.Ok ||
                    String.IsNullOrEmpty(taskBaseCommentParameter.Comment))
                {
                    return;
                }

                // add protocol entry to protocol history list in view and in task object
                View.Task.ProtocolEntryToAdd = taskBaseCommentParameter.Comment;
                // call task protocol service to save the given protocol entry

                _taskService.AddTaskComment(View.Task);
                // Reloaded after saving so the history shows the stored entry in the server's
                // form.
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);

                // Same publication as SendTaskSavedEvent; listeners receive the task with its
                // refreshed comments.
                _eventAggregator.GetEvent<TaskSavedEvent>().Publish(View.Task);
            }
            catch (OperationCanceledException)
            {
                // operation canceled so therefore nothing to refresh in UI
            }
        }

        /// <summary>
        /// Closing with false tells the caller nothing was changed.
        /// </summary>
        public void Close()
        {
            View.CloseShell(false);
        }

        /// <summary>
        /// Same sequence as CommitTask, with the cancel service call.
        /// </summary>
        public void CancelTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Cancel))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => { _partsListNotificationTaskService.CancelMultiplePartsListNotificationTasks(new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task> { View.Task }); });

            SendTaskSavedEvent();

            View.CloseShell(true);
        }

        /// <summary>
        /// The order matters: token source, event subscription, then a suspended load of task,
        /// comments and parts list, and only afterwards the button update.
        /// </summary>
        public async System.Threading.Tasks.Task OnViewLoadedAsync()
        {
            _cancellationTokenSource = new CancellationTokenSource();

            // Subscribed before loading, so an inquiry saved during the load still triggers a
            // comment reload.
            RegisterEvents();
            try
            {
                using (_loadingSuspender.Suspend())
                {
                    var viewParameter = (TaskEditPartsListNotificationTaskParameter)Parameter;
                    // The parameter's task is set first only to supply the Id for the server fetch
                    // on the next line. The cast there throws if the server returns another task
                    // type.
                    View.Task = viewParameter.Task;
                    View.Task = (PartsListNotificationTask)await _taskService.GetTaskByIdAsync(View.Task.Id.Value, _cancellationTokenSource.Token);

                    // Stops before touching the view again once CancelPendingRequests has been
                    // called during the fetch.
                    if (_cancellationTokenSource.IsCancellationRequested)
                    {
                        return;
                    }
                    await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                    _partsList = await _partsListService.GetPartsListByIdAsync(View.Task.PartsListId, _cancellationTokenSource.Token);

                    if (_cancellationTokenSource.IsCancellationRequested)
                    {
                        return;
                    }

                    View.PartsList = _partsList;

                    // Marking as read is skipped while IsLoginAs is set. Otherwise it is started
                    // with FireAndForget, so the dialog does not wait for it.
                    if (!_applicationContextProvider.User.IsLoginAs)
                    {
                        MarkTaskAsReadAsync(_cancellationTokenSource.Token).FireAndForget();
                    }
                }
                // Called after the using block has disposed the suspension; inside it,
                // UpdateViewButtons would return early.
                UpdateViewButtons();
            }
            catch (OperationCanceledException)
            {
                // operation canceled so therefore nothing to refresh in UI
            }
        }

        /// <summary>
        /// Opens the shell in the first session of the SessionManager, not in the view's
        /// CurrentSessionId as the other shells do.
        /// </summary>
        public void ShowAccompanyingInquiryTasks()
        {
            _eventAggregator.GetEvent<CreateShellEvent>()
                .Publish(new CreateShellRequest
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

        /// <summary>
        /// Same sequence as CommitTask, returning the task to its sender.
        /// </summary>
        public void SendTaskToSender()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.ReturnToSender))
            {
                return;
            }

            // wait cursor until PartsListNotificationTask send to Sender
            View.DoActionWithWaitCursor(() =>
            {
                _partsListNotificationTaskService.SendToSenderMultiplePartsListNotificationTasks(new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task>
                {
                    View.Task
                });
            });

            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        /// <summary>
        /// Same sequence as CommitTask, sending the task on to its recipient.
        /// </summary>
        public void SendTaskToRecipient()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.ReturnToRecipient))
            {
                return;
            }

            // wait cursor until PartsListNotificationTask send to Recipient
            View.DoActionWithWaitCursor(() =>
            {
                _partsListNotificationTaskService.SendToRecipientMultiplePartsListNotificationTasks(new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task>
                {
                    View.Task
                });
            });

            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        /// <summary>
        /// Each action button mirrors one flag in AllowedTaskFunctions. For example, a task
        /// allowing only IsCommittingAllowed gets Commit enabled, Delete recipient enabled only if
        /// the permission check passes, and Read/Unread always enabled. Save-and-close is always
        /// disabled.
        /// </summary>
        public void UpdateViewButtons()
        {
            if (_loadingSuspender.IsSuspended)
            {
                return;
            }
            View.EnableCommitButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsCommittingAllowed));
            View.EnableCancelButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsCancelingAllowed));
            View.EnableAddRecipientToTaskButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsAddingRecipientsAllowed));
            View.EnableDeleteRecipientToTaskButton(SelectedTaskRecipientCanBeDeleted());
            View.EnableInquiryTaskButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsAddingInquiryTaskAllowed));
            View.EnableRejectButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsRejectingAllowed));
            View.EnableAddProtocolButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingCommentAllowed));
            View.EnableSendToSenderButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsSendingToSenderAllowed));
            View.EnableSendToRecipientButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsSendingToRecipientAllowed));
            View.EnableReadUnreadTaskButton(true);
            View.EnableSaveAndCloseButton(false);
        }

        /// <summary>
        /// The order is deletion confirmation, then the Id check, then the protocol entry, so a
        /// recipient without an Id is left alone after the user has confirmed.
        /// </summary>
        public async void DeleteRecipientFromTask()
        {
            try
            {
                if (!ShowConfirmDeletion(View.ParentFormOrSelf, new[] { View.SelectedRecipient.User.UserName }) || !View.SelectedRecipient.User.Id.HasValue)
                {
                    return;
                }

                if (!GetProtocolEntryForTaskAction(TaskAction.RemoveRecipient))
                {
                    return;
                }
                // Captured before the selection is removed from the view a few lines below, since
                // SelectedRecipient no longer points to it afterwards.
                var selectedRecipientId = View.SelectedRecipient.User.Id.Value;

                View.DoActionWithWaitCursor(
                    () =>
                        _partsListNotificationTaskService.RemoveRecipientsMultiplePartsListNotificationTasks(
                            new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task> { View.Task }, new List<int> { selectedRecipientId }));

                // The task and the view are updated locally instead of re-fetching the task.
                View.Task.Recipients.Remove(View.SelectedRecipient);
                View.RemoveSelectedRecipient();
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);

                SendTaskSavedEvent();
                // If the logged-in user removed themselves, the shell closes with true.
                if (selectedRecipientId == _applicationContextProvider.User.LoggedInUser.Id.Value)
                {
                    View.CloseShell(true);
                }
            }
            catch (OperationCanceledException)
            {
                // operation canceled so therefore nothing to refresh in UI
            }
        }


        /// <summary>
        /// When the inquiry is saved, InquiryTaskSavedEvent reaches InquiryTaskSaved, which reloads
        /// this task's comments.
        /// </summary>
        public void CreateInquiryTask()
        {
            _eventAggregator.GetEvent<CreateShellEvent>()
                .Publish(new CreateShellRequest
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


        /// <summary>
        /// The server is updated synchronously first; the local IsUnread flag follows, then
        /// TaskSavedEvent lets other lists show the new state.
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

        /// <summary>
        /// Pending reloads end in OperationCanceledException, which their catch blocks swallow. The
        /// source is not replaced here, so reloads started later get an already-canceled token.
        /// </summary>
        public void CancelPendingRequests()
        {
            _cancellationTokenSource.Cancel();
        }

        /// <summary>
        /// The subscription from RegisterEvents is removed before base cleanup runs.
        /// </summary>
        public override void OnViewCleanup()
        {
            UnregisterEvents();
            base.OnViewCleanup();
        }

        private void RegisterEvents()
        {
            _eventAggregator.GetEvent<InquiryTaskSavedEvent>()
                .Subscribe(InquiryTaskSaved);
        }

        private void UnregisterEvents()
        {
            _eventAggregator.GetEvent<InquiryTaskSavedEvent>()
                .Unsubscribe(InquiryTaskSaved);
        }

        /// <summary>
        /// Events carry only a task id; inquiries saved for other tasks are ignored.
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
                // operation canceled so therefore nothing to refresh in UI
            }
        }

        #region private methods

        /// <summary>
        /// The IsUnread flag and TaskSavedEvent follow only a completed, uncancelled server call.
        /// </summary>
        private async System.Threading.Tasks.Task MarkTaskAsReadAsync(CancellationToken cancellationToken)
        {
            await _taskService.MarkTaskAsReadAsync(View.Task.Id.Value, cancellationToken).WithCancellation(cancellationToken);

            View.Task.IsUnread = false;

            SendTaskSavedEvent();
        }

        /// <summary>
        /// currentUserRecipient is null when the current user is not among the recipients; the
        /// permission helper also gets the selection and the recipient count.
        /// </summary>
        private bool SelectedTaskRecipientCanBeDeleted()
        {
            var currentUserRecipient = View.Task.Recipients.FirstOrDefault(r => r.User.Id == _applicationContextProvider.User.Id);

            return PermissionHelper.Tasks.HasPermissionForTaskRecipients.Remove(View.Task, View.SelectedRecipient,
                View.RecipientsCount, currentUserRecipient);
        }

        private void SendTaskSavedEvent()
        {
            _eventAggregator.GetEvent<TaskSavedEvent>().Publish(View.Task);
        }

        /// <summary>
        /// Cancel is excluded from the dialog's buttons, and only a Yes result counts; any other
        /// result returns false and leaves ProtocolEntryToAdd unchanged. On Yes the comment is
        /// stored on the task, and the following service call receives it with the task.
        /// </summary>
        private bool GetProtocolEntryForTaskAction(TaskAction taskAction)
        {
            // create view parameters and start task protocol dialog
            var viewParameter = new TaskProtocolParameter
            {
                CallingForm = View.ParentFormOrSelf,
                TaskAction = taskAction,
                NotAllowedResultButtons = new List<ResultParameter.ResultEnum>
                {
                    ResultParameter.ResultEnum.Cancel
                }
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.TaskComment,
                Parameter = viewParameter
            });

            if (viewParameter.Result != ResultParameter.ResultEnum.Yes)
            {
                return false;
            }
            // add protocol entry to Task object
            View.Task.ProtocolEntryToAdd = viewParameter.Comment;
            return true;
        }

        private SelectUserParameter CreateSelectUserParameter()
        {
            var selectUserViewParameter = new SelectUserParameter();

            selectUserViewParameter.CallingForm = View.ParentFormOrSelf;
            selectUserViewParameter.GridSelectionMode = GridSelectionMode.MultiSelectionMode;
            // ToUsers is a semicolon-separated list. Every space is removed before splitting, so
            // "a; b" becomes ["a", "b"], and an empty string becomes one empty entry.
            selectUserViewParameter.UsersWhichAreAlreadySelectedByUserName = new List<string>(View.Task.ToUsers.Replace(" ", string.Empty).Split(';'));

            return selectUserViewParameter;
        }

        private async System.Threading.Tasks.Task LoadTaskCommentsAsync(int taskId, CancellationToken cancellationToken)
        {
            // The same token is passed to the service call and to WithCancellation for the await.
            var taskComments = await _taskService.GetProtocolEntriesForTaskAsync(taskId, cancellationToken).WithCancellation(cancellationToken);
            // A null result becomes an empty list, and the task and the view then share the same
            // list.
            View.Task.TaskComments = taskComments.EmptyListIfNull().ToList();

            View.ProtocolHistory = View.Task.TaskComments;
        }

        /// <summary>
        /// Runs inside the select-user shell's publication, so the protocol dialog opens before
        /// that Publish in AddRecipientToTask returns.
        /// </summary>
        private void UsersSelectedForAddRecipientToTask(List<User> users)
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.AddRecipients))
            {
                return;
            }

            // All chosen users are forwarded in one call, passing their ids.
            View.DoActionWithWaitCursor(
                () =>
                    _partsListNotificationTaskService.ForwardMultiplePartsListNotificationTasks(
                        new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task> { View.Task }, users.Select(x => x.Id.Value).ToList()));


            // New recipients are added as non-default to both the task and the view, without
            // re-fetching the task.
            foreach (var user in users)
            {
                var taskRecipient = new TaskRecipient
                {
                    IsDefault = false,
                    User = user
                };

                View.Task.Recipients.Add(taskRecipient);

                View.AddNewRecipient(taskRecipient);
            }

            SendTaskSavedEvent();
        }

        #endregion
    }
}
