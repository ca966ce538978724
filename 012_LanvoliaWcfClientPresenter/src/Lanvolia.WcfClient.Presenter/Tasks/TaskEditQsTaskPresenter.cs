/*
 * Drives the view for editing a QS check task: it loads the task, its device and its comment
 * history, then lets the user commit, reject, forward, remove recipients, add protocol comments
 * and toggle the read state. OnViewLoadedAsync must run first, because it creates the cancellation
 * token source that the later comment reloads use. While it loads, the suspender makes
 * UpdateViewButtons do nothing. Button states come from the task's AllowedTaskFunctions. Most
 * changing actions first collect a protocol entry through a shell opened with CreateShellEvent,
 * then call the QS task service, then publish TaskSavedEvent. Shell results are read right after
 * Publish, so the code relies on the shell filling its parameter before Publish returns.
 */
using Autofac;
using Microsoft.Practices.Prism.Events;
using Lanvolia.Common;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Responses;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Tasks;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Helpers;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;
using Lanvolia.WcfClient.Presenter.Properties;
using Evlevel.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
    public class TaskEditQsTaskPresenter : SessionPresenter<ITaskEditQsTaskView>, ITaskEditQsTaskPresenter
    {
        private readonly ITaskService _taskService;
        private readonly IQsTaskService _qsTaskService;
        private readonly IQueryDevicesService _queryDevicesService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly IComposedDeviceService _composedDeviceService;
        private readonly IDeviceService _deviceService;
        private readonly IManufacturerService _manufacturerService;
        /// <summary>
        /// Holds the device last loaded in OnViewLoadedAsync, or the one taken from the view before
        /// saving. After loading it decides whether device group controls are shown and whether
        /// history is fetched.
        /// </summary>
        private ComposedDevice _composedDevice;
        /// <summary>
        /// Replaced on each OnViewLoadedAsync and cancelled by CancelPendingRequests. Its token is
        /// shared by every async load and comment reload, so one cancel stops them all.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Suspended for the main loading block of OnViewLoadedAsync, so button updates triggered
        /// by view changes during loading are ignored.
        /// </summary>
        private readonly Suspender _loadingSuspender = new Suspender();

        public TaskEditQsTaskPresenter(IComposedDeviceService composedDeviceService,
                                             IDeviceService deviceService,
                                             ITaskService taskService,
                                             IQsTaskService qsTaskService,
                                             IQueryDevicesService queryDevicesService,
                                             IApplicationContextProvider applicationContextProvider,
                                             IManufacturerService manufacturerService,
                                             IShowMessage showMessage,
                                             IEventAggregator eventAggregator) : base(applicationContextProvider, showMessage)
        {
            _composedDeviceService = composedDeviceService;
            _deviceService = deviceService;
            _taskService = taskService;
            _qsTaskService = qsTaskService;
            _queryDevicesService = queryDevicesService;
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
            _manufacturerService = manufacturerService;
        }

        /// <summary>
        /// Returns the cached manufacturer list, the same source used to fill the view at the start
        /// of loading.
        /// </summary>
        public List<Manufacturer> GetManufacturerList()
        {
            return _manufacturerService.GetAllManufacturersFromCache();
        }

        /// <summary>
        /// Only closes the shell with a true result; this method calls no service.
        /// </summary>
        public void SaveAndClose()
        {
            View.CloseShell(true);
        }

        /// <summary>
        /// Order matters: the protocol entry is asked for first, so cancelling that dialog leaves
        /// both device and task untouched.
        /// </summary>
        public void CommitTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Commit))
            {
                return;
            }

            var changesSavedProperly = SaveChanges();
            // A null result means the user declined to force-save a device whose manufacturer and
            // article number combination is not unique. The method then stops silently, without an
            // error box or a saved event.
            if (!changesSavedProperly.HasValue)
            {
                return;
            }

            if (changesSavedProperly.Value)
            {
                View.DoActionWithWaitCursor(() => _qsTaskService.CommitMultipleQsTasks(new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task> { View.Task }));
                View.CloseShell(true);
            }
            else
            {
                // A false result, for example non-unique document links, keeps the shell open so
                // the user can correct the data. The saved event is still published below.
                View.ShowErrorMessageBox(StringResources.LID_NotAllRequiredFieldsAreFilledOrErroneousData);
            }

            SendTaskSavedEvent();
        }

        /// <summary>
        /// Unlike CommitTask, rejection does not save device changes. The order is reject, publish
        /// the saved event, then close.
        /// </summary>
        public void RejectTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Reject))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => _qsTaskService.RejectMultipleQsTasks(new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task> { View.Task }));
            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        /// <summary>
        /// async void, so a cancellation through CancelPendingRequests is swallowed here. Any other
        /// exception is raised on the caller's synchronization context.
        /// </summary>
        public async void AddRecipientToTask()
        {
            try
            {
                // Subscribes before opening the user selection shell, so
                // UsersSelectedForAddRecipientToTask runs while that shell is open. It
                // unsubscribes right after, so later selections from other shells don't forward
                // this task.
                SessionEventAggregator.GetEvent<UsersSelectedEvent>().Subscribe(UsersSelectedForAddRecipientToTask);
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.SelectUserShell,
                    Parameter = CreateSelectUserParameter(),
                });

                SessionEventAggregator.GetEvent<UsersSelectedEvent>().Unsubscribe(UsersSelectedForAddRecipientToTask);

                // Reloads the comment history and then the buttons, since forwarding can change
                // recipients and protocol entries.
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                UpdateViewButtons();
            }
            catch (OperationCanceledException)
            {
            }
        }

        public void TriggerRefreshTaskViewEvent()
        {
            // Passes the QSCheckTask type, so listeners can reload only views showing that kind of
            // task.
            SessionEventAggregator.GetEvent<RequestReloadTaskViewEvent>().Publish(typeof(QSCheckTask));
        }

        public void CreateDeviceTask()
        {
            // Opens the device task shell with the current composed device as its only device.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.TaskDeviceTask,
                Parameter = new TaskDeviceTaskParameter { CallingForm = View.ParentFormOrSelf, Devices = new List<Device> { View.ComposedDevice } },
            });
        }

        /// <summary>
        /// Adds a free comment without any task action. The dialog must end with Ok and a non-empty
        /// comment, otherwise nothing is sent.
        /// </summary>
        public async void AddTaskProtocol()
        {
            try
            {
                var parameter = new TaskBaseCommentParameter { CallingForm = View.ParentFormOrSelf };
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.TaskBaseComment,
                    Parameter = parameter,
                });

                if (parameter.Result != ResultParameter.ResultEnum.Ok || string.IsNullOrEmpty(parameter.Comment))
                {
                    return;
                }

                // The comment travels on the task itself through ProtocolEntryToAdd, which
                // AddTaskComment then sends.
                View.Task.ProtocolEntryToAdd = parameter.Comment;
                _taskService.AddTaskComment(View.Task);
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                _eventAggregator.GetEvent<TaskSavedEvent>().Publish(View.Task);
            }
            catch (OperationCanceledException)
            {
            }
        }

        public void Close()
        {
            View.CloseShell(false);
        }

        public async Task OnViewLoadedAsync()
        {
            // A fresh source per load, so cancelling an earlier load does not cancel this one.
            _cancellationTokenSource = new CancellationTokenSource();
            // Group item controls stay hidden until the device kind is known.
            View.SetDeviceGroupItemsControlsVisibleState(false);
            try
            {
                using (_loadingSuspender.Suspend())
                {
                    var parameter = (TaskEditQsTaskParameter) Parameter;

                    // Fills the lookup lists with full sets first. Both branches below replace
                    // them.
                    View.SetManufacturers(_manufacturerService.GetAllManufacturersFromCache());
                    View.SetDeviceClasses(await _deviceService.GetAllDeviceClassesAsync(_cancellationTokenSource.Token));
                    View.SetDeviceTypes(await _deviceService.GetDeviceTypesAsync(_cancellationTokenSource.Token));

                    // The task from the parameter is shown first so the device preview can be
                    // assigned at once. It is then replaced by a fresh copy fetched by id.
                    View.Task = parameter.Task;
                    _composedDeviceService.GetComposedDevicePreviewForDetailControlAndAssignIfExists(View.Task.DeviceId, d => View.SetComposedDeviceWithoutCheckingForDuplicateDeviceIdentity(d));
                    View.Task = (QSCheckTask) await _taskService.GetTaskByIdAsync(parameter.Task.Id.Value, _cancellationTokenSource.Token);

                    if (_cancellationTokenSource.IsCancellationRequested)
                    {
                        return;
                    }
                    await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);

                    // Only when data editing is allowed are the full edit lookup lists loaded.
                    // Otherwise SetInitialDeviceData narrows each list to the device's own values.
                    if (View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingDataAllowed))
                    {
                        var response = await _queryDevicesService.GetInformationToEditComposedDeviceAsync(View.Task.DeviceId, _cancellationTokenSource.Token);
                        // Device group items are not part of the response and are fetched in a
                        // separate call for groups.
                        if (response.ComposedDevice.KindOfDevice == KindOfDevice.DeviceGroup)
                        {
                            response.ComposedDevice.DeviceGroupItems = await _deviceService.GetDeviceGroupItemsForDeviceGroupAsync(response.ComposedDevice.Id.Value, _cancellationTokenSource.Token);
                        }
                        // Checked after the awaits so a cancelled load doesn't write stale data
                        // into the view.
                        if (_cancellationTokenSource.IsCancellationRequested)
                        {
                            return;
                        }
                        SetComposedDeviceEditInformation(response);
                    }
                    else
                    {
                        var response = await _composedDeviceService.GetComposedDeviceForDetailControlAsync(View.Task.DeviceId, _cancellationTokenSource.Token);
                        if (response.KindOfDevice == KindOfDevice.DeviceGroup)
                        {
                            response.DeviceGroupItems = await _deviceService.GetDeviceGroupItemsForDeviceGroupAsync(response.Id.Value, _cancellationTokenSource.Token);
                        }
                        if (_cancellationTokenSource.IsCancellationRequested)
                        {
                            return;
                        }
                        SetInitialDeviceData(response);
                    }
                    View.SetDeviceGroupItemsControlsVisibleState(_composedDevice.KindOfDevice == KindOfDevice.DeviceGroup);

                    // History is loaded only for a device with an id, and the history control is
                    // enabled only then.
                    if (_composedDevice.Id.HasValue)
                    {
                        var historyDevices = await _deviceService.GetDeviceHistoryByDeviceIdAsync(_composedDevice.Id.Value, _cancellationTokenSource.Token);
                        if (_cancellationTokenSource.IsCancellationRequested)
                        {
                            return;
                        }
                        View.SetHistoryDevices(historyDevices);
                        View.EnableHistoryControl();
                    }

                    View.SetDeviceGroupItemsControlsVisibleState(_composedDevice.KindOfDevice == KindOfDevice.DeviceGroup);

                    // A user logged in as someone else doesn't mark the task read. The call is
                    // fire-and-forget, so loading does not wait for it.
                    if (!_applicationContextProvider.User.IsLoginAs)
                    {
                        MarkTaskAsReadAsync(_cancellationTokenSource.Token).FireAndForget();
                    }
                    View.SetArticleNumberOfDeviceHistoryVisible();
                }
                // Runs after the suspender is released, so the buttons are set once from the
                // loaded task.
                UpdateViewButtons();
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Each button maps to one allowed function. For example, if only IsClosingAllowed is
        /// allowed, then commit and read/unread are enabled, delete depends on the permission
        /// helper, and save-and-close stays off, because it needs comment or data updating.
        /// </summary>
        public void UpdateViewButtons()
        {
            if (_loadingSuspender.IsSuspended)
            {
                return;
            }

            View.EnableCommitButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsClosingAllowed));
            View.EnableCancelButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsCancelingAllowed));
            View.EnableAddRecipientToTaskButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsForwardingToNodeAllowed));
            View.EnableDeleteRecipientToTaskButton(SelectedTaskRecipientCanBeDeleted());
            View.EnableFinishButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsRejectingAllowed));
            View.EnableCommentButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingCommentAllowed));
            View.EnableEditData(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingDataAllowed));
            View.EnableSaveAndCloseButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingCommentAllowed) || View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingDataAllowed));
            View.EnableReadUnreadTaskButton(true);
        }

        public async void DeleteRecipientFromTask()
        {
            try
            {
                // Stops if the user does not confirm or the selected recipient's user has no id,
                // since the service needs that id.
                if (!ShowConfirmDeletion(View.ParentFormOrSelf, new[] { View.SelectedRecipient.User.UserName }) || !View.SelectedRecipient.User.Id.HasValue)
                {
                    return;
                }

                if (!GetProtocolEntryForTaskAction(TaskAction.RemoveRecipient))
                {
                    return;
                }

                var selectedRecipientId = View.SelectedRecipient.User.Id.Value;
                View.DoActionWithWaitCursor(() => _qsTaskService.RemoveRecipientsMultipleQSTasks(new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task> { View.Task }, new List<int> { selectedRecipientId }));

                // After the service call, the local recipient list and the view are kept in step
                // without reloading the task.
                View.Task.Recipients.Remove(View.SelectedRecipient);
                View.RemoveSelectedRecipient();

                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                SendTaskSavedEvent();

                // If the user removed themselves, the shell closes, because they are no longer a
                // recipient of this task.
                if (selectedRecipientId == _applicationContextProvider.User.LoggedInUser.Id.Value)
                {
                    View.CloseShell(true);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// The service call is synchronous. The local flag is set only after it returns, so a
        /// failing call leaves the flag unchanged.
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

        public void CancelPendingRequests()
        {
            // Awaiting loads then end either through the caught OperationCanceledException or
            // through the IsCancellationRequested checks.
            _cancellationTokenSource.Cancel();
        }

        private async Task MarkTaskAsReadAsync(CancellationToken cancellationToken)
        {
            // Awaited with WithCancellation on the same token. The local flag and the event follow
            // only once the await completes.
            await _taskService.MarkTaskAsReadAsync(View.Task.Id.Value, cancellationToken).WithCancellation(cancellationToken);
            View.Task.IsUnread = false;
            SendTaskSavedEvent();
        }

        private bool SelectedTaskRecipientCanBeDeleted()
        {
            // Finds the current user's own recipient entry, which is null if they are not a
            // recipient. The permission helper weighs it with the selected recipient and the
            // recipient count.
            var recipient = View.Task.Recipients.FirstOrDefault(r => r.User.Id == _applicationContextProvider.User.Id);
            return PermissionHelper.Tasks.HasPermissionForTaskRecipients.Remove(View.Task, View.SelectedRecipient, View.RecipientsCount, recipient);
        }

        private void SendTaskSavedEvent()
        {
            // Publishes the current task so other views can refresh it.
            _eventAggregator.GetEvent<TaskSavedEvent>().Publish(View.Task);
        }

        private bool GetProtocolEntryForTaskAction(TaskAction taskAction)
        {
            // Cancel is listed as a not-allowed result button for the comment shell. Only a Yes
            // result counts as confirmation.
            var taskProtocolParameter = new TaskProtocolParameter
            {
                CallingForm = View.ParentFormOrSelf,
                TaskAction = taskAction,
                NotAllowedResultButtons = new List<ResultParameter.ResultEnum> { ResultParameter.ResultEnum.Cancel },
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.TaskComment,
                Parameter = taskProtocolParameter,
            });

            if (taskProtocolParameter.Result != ResultParameter.ResultEnum.Yes)
            {
                return false;
            }

            // The comment is stored on the task so the next service call carries it as the
            // protocol entry.
            View.Task.ProtocolEntryToAdd = taskProtocolParameter.Comment;
            return true;
        }

        private SelectUserParameter CreateSelectUserParameter()
        {
            var parameter = new SelectUserParameter();

            parameter.CallingForm = View.ParentFormOrSelf;
            parameter.GridSelectionMode = GridSelectionMode.MultiSelectionMode;
            // All spaces are removed before splitting on ';'. For example, "Ann Lee; Bob" gives
            // the names "AnnLee" and "Bob".
            parameter.UsersWhichAreAlreadySelectedByUserName = new List<string>(View.Task.ToUsers.Replace(" ", string.Empty).Split(';'));

            return parameter;
        }
        private async Task LoadTaskCommentsAsync(int taskId, CancellationToken cancellationToken)
        {
            var taskComments = await _taskService.GetProtocolEntriesForTaskAsync(taskId, cancellationToken).WithCancellation(cancellationToken);
            // A null result becomes an empty list. The same list instance is shared between the
            // task and the view.
            View.Task.TaskComments = taskComments.EmptyListIfNull().ToList();
            View.CommentHistory = View.Task.TaskComments;
        }
        /// <summary>
        /// Runs during the user selection shell. If the protocol dialog is not confirmed with Yes,
        /// nothing is forwarded.
        /// </summary>
        private void UsersSelectedForAddRecipientToTask(List<User> users)
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Forward))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => _qsTaskService.ForwardMultipleQsTasks(new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task> { View.Task }, users.ToList()));

            foreach (var user in users)
            {
                // Each selected user is added as a non-default recipient, both locally and in the
                // view.
                var newRecipient = new TaskRecipient() { IsDefault = false, User = user };
                View.Task.Recipients.Add(newRecipient);
                View.AddNewRecipient(newRecipient);
            }

            SendTaskSavedEvent();
        }

        /// <summary>
        /// Returns true when saved, false for non-unique document links or when the user answers no
        /// to forcing, and null when the user dismisses that question. For example, a first save
        /// throws the non-unique exception, the user confirms, the loop retries with the force flag
        /// set, the save succeeds, and true is returned.
        /// </summary>
        private bool? SaveChanges()
        {
            // Keeps the view's current device as the presenter's device before saving it.
            _composedDevice = View.ComposedDevice;
            bool? forceSave = false;
            while (true)
            {
                try
                {
                    View.DoActionWithWaitCursor(() =>
                    {
                        _composedDeviceService.SaveComposedDevice(View.ComposedDevice, false, forceSave.GetValueOrDefault());
                    });
                    break;
                }
                catch (DeviceHasNoUniqueManufacturerAndArticleNumberException)
                {
                    forceSave = View.ConfirmSaveDeviceWhichHasNoUniqueManufacturerAndArticleNumberCombination();
                    // Only an explicit true retries. False or null is passed straight back to
                    // CommitTask.
                    if ((forceSave.HasValue) && (forceSave == true))
                    {
                        continue;
                    }
                    return forceSave;
                }
                catch (DeviceDocumentLinksAreNotUniqueException)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Uses the full lookup lists from the edit response, so every device type, manufacturer
        /// and class can be chosen while editing.
        /// </summary>
        private void SetComposedDeviceEditInformation(EditComposedDeviceInformationResponse response)
        {
            _composedDevice = response.ComposedDevice;
            View.SetDeviceTypes(response.DeviceTypes.ToList());
            View.SetManufacturers(response.Manufacturers.ToList());
            View.ComposedDevice = _composedDevice;
            View.SetDeviceClasses(response.DeviceClasses.ToList());
        }

        /// <summary>
        /// Builds one-entry lookup lists from the device's own fields, so a read-only view can show
        /// its type, manufacturer and class without loading the full lists.
        /// </summary>
        private void SetInitialDeviceData(ComposedDevice device)
        {
            _composedDevice = device;
            View.SetDeviceTypes(new List<DeviceType>
            {
                new DeviceType
                {
                    DeviceTypeName = _composedDevice.DeviceTypeName,
                    Id = _composedDevice.DeviceTypeId,
                }
            });
            View.SetManufacturers(new List<Manufacturer>
            {
                new Manufacturer
                {
                    Id = _composedDevice.ManufacturerId,
                    ManufacturerName = _composedDevice.ManufacturerName,
                    ManufacturerPermissionsForCurrentUser = _composedDevice.ManufacturerPermissionsForCurrentUser,
                    ManufacturerRanking = _composedDevice.ManufacturerRanking,
                }
            });
            View.ComposedDevice = _composedDevice;
            View.SetDeviceClasses(new List<DeviceClass>
            {
                new DeviceClass
                {
                    DeviceClassName = _composedDevice.DeviceClassName,
                    Id = _composedDevice.DeviceClassId,
                }
            });
        }
    }
}
