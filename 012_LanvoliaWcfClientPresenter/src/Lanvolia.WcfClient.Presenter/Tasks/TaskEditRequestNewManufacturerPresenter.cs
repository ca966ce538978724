/*
 * Drives a form for a single request-new-manufacturer task. On load it fetches the task and its
 * protocol entries, then enables each button from the task's AllowedTaskFunctions. Most workflow
 * actions open a comment dialog by publishing a CreateShellEvent and read the dialog's result from
 * the same parameter object right after Publish returns, so they rely on the shell being shown
 * before Publish returns. The comment is copied into ProtocolEntryToAdd, and the
 * request-manufacturer service is called with a one-element list. Changes are announced through
 * TaskSavedEvent. One CancellationTokenSource, created in OnViewLoadedAsync, is shared by every
 * async reload, so that method must run before the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Tasks;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;
using Microsoft.Practices.Prism.Events;
using Evlevel.Common.Extensions;
using TaskStatus = Lanvolia.WcfClient.Common.Enums.TaskStatus;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
    public class TaskEditRequestNewManufacturerPresenter
        : SessionPresenter<ITaskEditRequestNewManufacturerView>, ITaskEditRequestNewManufacturerPresenter
    {
        #region Fields

        private readonly ITaskService _taskService;
        private readonly IRequestManufacturerTaskService _requestManufacturerTaskService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly IOpen _open;
        /// <summary>
        /// Created in OnViewLoadedAsync and never replaced afterwards. Any method that reads its
        /// Token before then throws a NullReferenceException. Once CancelPendingRequests has
        /// cancelled it, every later comment reload ends in an OperationCanceledException, which
        /// the callers swallow.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Stays suspended while OnViewLoadedAsync swaps in the fetched task, so UpdateViewButtons
        /// returns early during that time instead of reading a partly loaded task.
        /// </summary>
        private readonly Suspender _loadingSuspender = new Suspender();

        #endregion

        #region ctors

        public TaskEditRequestNewManufacturerPresenter(IApplicationContextProvider applicationContextProvider,
            IEventAggregator eventAggregator, IOpen open,
            IRequestManufacturerTaskService requestManufacturerTaskService,
            IShowMessage showMessage, ITaskService taskService)
            : base(applicationContextProvider, showMessage)
        {
            _taskService = taskService;
            _requestManufacturerTaskService = requestManufacturerTaskService;
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
            _open = open;
        }

        #endregion

        #region ITaskEditRequestNewManufacturerPresenter Members
        /// <summary>
        /// Returns whether the form may close. Only a Waiting task prompts, and this dialog keeps
        /// its Cancel button. Cancel returns false and keeps the form open. No closes without
        /// sending. Any other result sends the task back to its recipients with the entered
        /// comment.
        /// </summary>
        public bool SaveAndClose()
        {
            if (View.Task.TaskStatus != TaskStatus.Waiting)
            {
                return true;
            }

            TaskProtocolParameter parameter = new TaskProtocolParameter()
            {
                CallingForm = View.ParentFormOrSelf,
                TaskAction = TaskAction.ReturnToRecipient
            };
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest()
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.TaskComment,
                Parameter = parameter
            });
            // Publish has returned by this point, and the dialog's choice has been written into
            // parameter.Result.
            if (parameter.Result == ResultParameter.ResultEnum.Cancel)
            {
                return false;
            }
            if (parameter.Result == ResultParameter.ResultEnum.No)
            {
                return true;
            }

            //übernehme Protokolleintrag
            View.Task.ProtocolEntryToAdd = parameter.Comment;
            // The service works on batches, so the single task is wrapped in a list. The same
            // pattern is used by every service call below.
            View.DoActionWithWaitCursor(() => _requestManufacturerTaskService.SendMultipleRequestManufacturerTasksToRecipient(new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task>() { View.Task }));

            SendTaskSavedEvent();
            return true;
        }

        /// <summary>
        /// The form stays open after a declined comment dialog or a name conflict. Exceptions other
        /// than the two caught below propagate to the caller. On success the shell closes with
        /// true.
        /// </summary>
        public void CommitNewManufacturer()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Commit))
            {
                return;
            }

            try
            {
                View.DoActionWithWaitCursor(() => _requestManufacturerTaskService.CommitMultipleRequestNewManufacturerTasks(new List<RequestManufacturerTask>() { View.Task }));
            }
            catch (ManufacturerNameAlreadyExistsException)
            {
                View.ShowManufacturerNameOrNameMappingAlreadyExistsMessage(View.Task.ManufacturerName);
                return;
            }
            catch (ManufacturerNameMappingAlreadyExistsException)
            {
                View.ShowManufacturerNameOrNameMappingAlreadyExistsMessage(View.Task.ManufacturerName);
                return;
            }

            View.CloseShell(true);
        }

        public void RejectNewManufacturer()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Reject))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => _requestManufacturerTaskService.RejectMultipleRequestManufacturerTasks(new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task>() { View.Task }));

            View.CloseShell(true);
        }

        /// <summary>
        /// The handler is subscribed only for the duration of the select-user dialog, so
        /// UsersSelectedEvent reaches UsersSelectedForAddRecipientToTask only for selections made
        /// there. Afterwards the protocol entries are reloaded and the buttons refreshed, whether
        /// or not any users were picked.
        /// </summary>
        public async void AddRecipientToTask()
        {
            try
            {
                SessionEventAggregator.GetEvent<UsersSelectedEvent>().Subscribe(UsersSelectedForAddRecipientToTask);
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest()
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.SelectUserShell,
                    Parameter = CreateSelectUserParameter()
                });

                SessionEventAggregator.GetEvent<UsersSelectedEvent>().Unsubscribe(UsersSelectedForAddRecipientToTask);
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                UpdateViewButtons();
            }
            catch (OperationCanceledException)
            {
            }
        }

        public void CancelTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Cancel))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => _requestManufacturerTaskService.CancelMultipleRequestManufacturerTasks(new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task>() { View.Task }));

            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        public void SendTaskToSender()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.ReturnToSender))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => _requestManufacturerTaskService.SendMultipleRequestManufacturerTasksToSender(new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task>() { View.Task }));

            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        public void SendTaskToRecipient()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.ReturnToRecipient))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => _requestManufacturerTaskService.SendMultipleRequestManufacturerTasksToRecipient(new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task>() { View.Task }));

            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        /// <summary>
        /// Three gates run in order: the deletion confirmation, a non-null user Id, and the
        /// protocol comment. Failing any of them leaves the task unchanged. View.SelectedRecipient
        /// must be set before this is called.
        /// </summary>
        public async void DeleteRecipientFromTask()
        {
            try
            {
                if (!ShowConfirmDeletion(View.ParentFormOrSelf, View.SelectedRecipient.User.UserName))
                {
                    return;
                }
                if (View.SelectedRecipient.User.Id == null)
                {
                    return;
                }
                if (!GetProtocolEntryForTaskAction(TaskAction.RemoveRecipient))
                {
                    return;
                }

                // The Id is captured before the recipient is removed from the task and the view,
                // because it is still needed for the comparison with the logged-in user below.
                var selectedRecipientId = View.SelectedRecipient.User.Id.Value;
                View.DoActionWithWaitCursor(() => _requestManufacturerTaskService.RemoveRecipientsMultipleRequestManufacturerTasks(new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task>() { View.Task }, new List<int> { selectedRecipientId }));

                // The server-side removal is mirrored in the local task model and in the view
                // list, so no reload of recipients is needed.
                View.Task.Recipients.Remove(View.SelectedRecipient);

                View.RemoveSelectedRecipient();
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                SendTaskSavedEvent();

                // After this check the form closes only when the removed recipient was the
                // logged-in user. Otherwise it stays open.
                if (selectedRecipientId == _applicationContextProvider.User.LoggedInUser.Id.Value)
                {
                    // Wenn eigener Eintrag gelöscht wurde kann die Aufgabe nicht mehr bearbeitet werden => Formular schließen
                    View.CloseShell(true);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// The service call is synchronous and runs first, and the local IsUnread flag changes only
        /// after it returns. If the call throws, the flag and the event are skipped.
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

        public void MarkAsChanged()
        {
        }

        public void Close()
        {
            View.CloseShell(false);
        }

        public void TriggerRefreshTaskViewEvent()
        {
            SessionEventAggregator.GetEvent<RequestReloadTaskViewEvent>().Publish(typeof(RequestManufacturerTask));
        }

        public void TryToLoadHomepage(string url)
        {
            try
            {
                if (!url.StartsWith("http://") && !url.StartsWith("https://"))
                {
                    _open.Url("http://" + url);
                }
                else
                {
                    _open.Url(url);
                }
            }
            catch
            {
                try
                {
                    _open.Url("www." + url);
                }
                catch
                {
                    View.ShowNotAValidUrlErrorMessage();
                }
            }
        }

        /// <summary>
        /// Uses the TaskBaseComment dialog rather than the TaskComment dialog. It continues only on
        /// Ok with a non-empty comment, so an empty comment adds nothing.
        /// </summary>
        public async void AddProtocol()
        {
            try
            {
                TaskBaseCommentParameter parameter = new TaskBaseCommentParameter
                {
                    CallingForm = View.ParentFormOrSelf
                };

                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest()
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.TaskBaseComment,
                    Parameter = parameter
                });

                if (parameter.Result != ResultParameter.ResultEnum.Ok || string.IsNullOrEmpty(parameter.Comment))
                {
                    return;
                }

                View.Task.ProtocolEntryToAdd = parameter.Comment;

                // AddTaskComment is given the whole task, and it carries the comment through the
                // ProtocolEntryToAdd value set above.
                _taskService.AddTaskComment(View.Task);

                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);

                _eventAggregator.GetEvent<TaskSavedEvent>().Publish(View.Task);
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// The order matters. The token source and the InquiryTaskSavedEvent subscription come
        /// first, so later handlers have a token. The task from the parameter is set first only to
        /// supply its Id. It is then replaced by the freshly fetched copy, and the cast throws if
        /// the fetched task is not a RequestManufacturerTask.
        /// </summary>
        public async System.Threading.Tasks.Task OnViewLoadedAsync()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            RegisterEvents();
            try
            {
                using (_loadingSuspender.Suspend())
                {
                    // Parameter must be a TaskEditRequestNewManufacturerParameter. An
                    // InvalidCastException is not caught here and propagates.
                    var taskParameter = (TaskEditRequestNewManufacturerParameter)Parameter;

                    View.Task = taskParameter.Task;
                    View.Task = (RequestManufacturerTask)await _taskService.GetTaskByIdAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                    if (_cancellationTokenSource.IsCancellationRequested)
                    {
                        return;
                    }

                    await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);

                    if (!_applicationContextProvider.User.IsLoginAs)
                    {
                        // This call is skipped when IsLoginAs is set. It is not awaited, so
                        // loading finishes without waiting for the read mark.
                        MarkTaskAsReadAsync(_cancellationTokenSource.Token).FireAndForget();
                    }
                }

                // This must run after the using block has released the suspension. Inside the
                // block, UpdateViewButtons would return without doing anything.
                UpdateViewButtons();

            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// The shell opens in the first session from the SessionManager, not in
        /// View.CurrentSessionId as the other shells do.
        /// </summary>
        public void ShowAccompanyingInquiryTasks()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest()
            {
                SessionId = _applicationContextProvider.SessionManager.GetFirstSession().SessionId,
                ShellName = ShellCreatorNames.ShowAccompanyingInquiryTasks,
                Parameter = new ShowAccompanyingInquiryTasksParameter { CallingForm = View.ParentFormOrSelf, InquiredTask = View.Task }
            });
        }

        /// <summary>
        /// Each button mirrors one entry of AllowedTaskFunctions. Save-and-close is enabled when
        /// either comment updates or data updates are allowed. The delete-recipient button depends
        /// on the permission helper, and the read/unread button is always enabled.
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
            View.EnableEditData(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingDataAllowed));
            View.EnableSendToSenderButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsSendingToSenderAllowed));
            View.EnableSendToRecipientButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsSendingToRecipientAllowed));
            View.EnableSaveAndCloseButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingCommentAllowed) || View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingDataAllowed));
            View.EnableReadUnreadTaskButton(true);
        }

        public void CreateInquiryTask()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest()
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.TaskInquiryTask,
                Parameter = new TaskInquiryTaskParameter { CallingForm = View.ParentFormOrSelf, InquiredTask = View.Task }
            });
        }

        /// <summary>
        /// Throws a NullReferenceException if it is called before OnViewLoadedAsync. Cancellation
        /// cannot be undone for this source.
        /// </summary>
        public void CancelPendingRequests()
        {
            _cancellationTokenSource.Cancel();
        }

        public override void OnViewCleanup()
        {
            // The subscription made in RegisterEvents is removed before base cleanup runs, so
            // InquiryTaskSaved no longer fires for a closed view.
            UnregisterEvents();

            base.OnViewCleanup();
        }

        #endregion

        #region Methoden

        private void RegisterEvents()
        {
            _eventAggregator.GetEvent<InquiryTaskSavedEvent>().Subscribe(InquiryTaskSaved);
        }

        private void UnregisterEvents()
        {
            _eventAggregator.GetEvent<InquiryTaskSavedEvent>().Unsubscribe(InquiryTaskSaved);
        }

        /// <summary>
        /// Events for other tasks are ignored. For this task only the protocol history is reloaded,
        /// because an inquiry task adds entries to it.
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
            }
        }

        /// <summary>
        /// WithCancellation lets the await end as soon as the token is cancelled. In that case the
        /// IsUnread flag and the TaskSavedEvent are skipped.
        /// </summary>
        private async System.Threading.Tasks.Task MarkTaskAsReadAsync(CancellationToken cancellationToken)
        {
            await _taskService.MarkTaskAsReadAsync(View.Task.Id.Value, cancellationToken).WithCancellation(cancellationToken);
            View.Task.IsUnread = false;
           
            SendTaskSavedEvent();
        }

        /// <summary>
        /// Finds the logged-in user's own recipient entry, which is null if that user is not a
        /// recipient. The permission check combines it with the selected recipient and the
        /// recipient count.
        /// </summary>
        private bool SelectedTaskRecipientCanBeDeleted()
        {
            var taskRecipient = View.Task.Recipients.FirstOrDefault(r => r.User.Id == _applicationContextProvider.User.Id);
            return PermissionHelper.Tasks.HasPermissionForTaskRecipients.Remove(View.Task, View.SelectedRecipient, View.RecipientsCount, taskRecipient);
        }

        private void SendTaskSavedEvent()
        {
            _eventAggregator.GetEvent<TaskSavedEvent>().Publish(View.Task);
        }

        /// <summary>
        /// The Cancel button is listed as not allowed, so the dialog offers only the remaining
        /// choices. Only Yes proceeds. The comment is stored on the task, where the next service
        /// call picks it up. Unlike AddProtocol, an empty comment is accepted here.
        /// </summary>
        private bool GetProtocolEntryForTaskAction(TaskAction taskAction)
        {
            TaskProtocolParameter parameter = new TaskProtocolParameter()
            {
                CallingForm = View.ParentFormOrSelf,
                TaskAction = taskAction,
                NotAllowedResultButtons = new List<ResultParameter.ResultEnum>() { ResultParameter.ResultEnum.Cancel }
            };
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest()
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.TaskComment,
                Parameter = parameter
            });
            if (parameter.Result != ResultParameter.ResultEnum.Yes)
            {
                return false;
            }

            View.Task.ProtocolEntryToAdd = parameter.Comment;
            return true;
        }

        /// <summary>
        /// The select-user dialog allows multiple selection, and the task's current recipients are
        /// passed in as already selected.
        /// </summary>
        private SelectUserParameter CreateSelectUserParameter()
        {
            var parameter = new SelectUserParameter();
            parameter.CallingForm = View.ParentFormOrSelf;
            parameter.GridSelectionMode = GridSelectionMode.MultiSelectionMode;
            // ToUsers is a semicolon-separated name string, and all spaces are removed before
            // splitting. For example, "userA; userB" becomes ["userA", "userB"]. An empty ToUsers
            // yields a list holding one empty string.
            parameter.UsersWhichAreAlreadySelectedByUserName = new List<string>(View.Task.ToUsers.Replace(" ", string.Empty).Split(';'));

            return parameter;
        }

        /// <summary>
        /// A null result becomes an empty list. The same list instance is assigned to both
        /// Task.TaskComments and View.CommentHistory.
        /// </summary>
        private async System.Threading.Tasks.Task LoadTaskCommentsAsync(int taskId, CancellationToken cancellationToken)
        {
            var protocolEntries = await _taskService.GetProtocolEntriesForTaskAsync(taskId, cancellationToken).WithCancellation(cancellationToken);
            View.Task.TaskComments = protocolEntries.EmptyListIfNull().ToList();
            View.CommentHistory = View.Task.TaskComments;

        }

        /// <summary>
        /// Runs while the select-user dialog is open. It asks for a Forward comment first and then
        /// forwards to all picked users in one call. Each user is added as a non-default recipient
        /// to both the task model and the view, and the TaskSavedEvent is published once at the
        /// end.
        /// </summary>
        private void UsersSelectedForAddRecipientToTask(List<Lanvolia.WcfClient.Common.Entities.Users.User> users)
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Forward))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => _requestManufacturerTaskService.ForwardMultipleRequestManufacturerTasks(new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task> { View.Task }, users));

            foreach (var user in users)
            {
                var newRecipient = new TaskRecipient()
                {
                    IsDefault = false,
                    User = user
                };

                View.Task.Recipients.Add(newRecipient);
                View.AddNewRecipient(newRecipient);
            }

            SendTaskSavedEvent();
        }
        #endregion
    }
}
