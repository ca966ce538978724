/*
 * Edits one add-device-to-MFL task. When the view loads, OnViewLoadedAsync fills the task, its
 * device, the requested and target nodes and the comment history while the loading suspender is
 * active, and only then lets UpdateViewButtons enable buttons from the task's allowed functions.
 * Each state-changing action first opens a protocol dialog through GetProtocolEntryForTaskAction.
 * It then sends the task as a one-element list to the MFL task service, publishes TaskSavedEvent
 * and closes the shell. Node and user pickers work by subscribing a handler, publishing a
 * CreateShellEvent and unsubscribing, and dialog results are read straight after Publish returns.
 * All async loaders share the token source that OnViewLoadedAsync creates, so that method must run
 * before any of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Tasks;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Events.Navigation;
using Evlevel.Common.Extensions;
using Lanvolia.WcfClient.Presenter.PermissionHelper.Tasks;
using Lanvolia.WcfClient.Presenter.Properties;
using System.Threading;
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
    /// <summary>
    /// Presenter behind the edit view for a single AddDeviceToMflTask; the task being edited always
    /// lives in View.Task.
    /// </summary>
    public class TaskEditRequestDeviceAprovalForMflPresenter : SessionPresenter<ITaskEditRequestDeviceAprovalForMflView>, ITaskEditRequestDeviceAprovalForMflPresenter
    {
        private readonly ITaskService _taskService;
        private readonly IMflTaskService _mflTaskService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly INodeService _nodeService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IPermissionService _permissionService;
        private readonly IComposedDeviceService _composedDeviceService;
        private readonly IDeviceService _deviceService;
        /// <summary>
        /// Held suspended while OnViewLoadedAsync loads data. UpdateViewButtons and
        /// SelectMflButtonClicked return early while it is suspended, so calls that arrive during
        /// loading are ignored.
        /// </summary>
        private readonly Suspender _loadingSuspender = new Suspender();
        /// <summary>
        /// Created anew in OnViewLoadedAsync and shared by every async load. CancelPendingRequests
        /// cancels it, and each async caller swallows the resulting OperationCanceledException.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        #region Ctor

        /// <summary>
        /// Only stores dependencies. applicationContextProvider and showMessage are also handed to
        /// the session base class.
        /// </summary>
        public TaskEditRequestDeviceAprovalForMflPresenter(
            IComposedDeviceService composedDeviceService,
            IDeviceService deviceService,
            ITaskService taskService,
            IMflTaskService mflTaskService,
            IApplicationContextProvider applicationContextProvider,
            INodeService nodeService,
            IShowMessage showMessage,
            IEventAggregator eventAggregator,
            IPermissionService permissionService)
            : base(applicationContextProvider, showMessage)
        {
            _composedDeviceService = composedDeviceService;
            _deviceService = deviceService;
            _taskService = taskService;
            _mflTaskService = mflTaskService;
            _applicationContextProvider = applicationContextProvider;
            _nodeService = nodeService;
            _eventAggregator = eventAggregator;
            _permissionService = permissionService;
        }

        #endregion

        public void CommitTask()
        {
            // Asks for a protocol comment and stops unless the user confirmed with Yes. On success
            // the comment sits in View.Task.ProtocolEntryToAdd and travels with the task in the
            // service call below.
            if (!GetProtocolEntryForTaskAction(TaskAction.Commit))
            {
                return;
            }

            // The service works on batches, so the single task is wrapped in a one-element list.
            View.DoActionWithWaitCursor(() => _mflTaskService.CommitMultipleMflTasks(new List<AddDeviceToMflTask> { View.Task }));

            // Other views listening for TaskSavedEvent refresh their copy of the task before this
            // shell closes.
            SendTaskSavedEvent();

            View.CloseShell(true);
        }

        public void RejectTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Reject))
            {
                return;
            }

            View.DoActionWithWaitCursor(() =>
            {
                // The first attempt leaves the temporary device alone. If the service throws
                // DeviceIsStillInUseException, the user is asked, and only on agreement is the
                // call repeated with enforced deletion.
                RetryRejectWithEnforcedDeletionOfTemporaryDevice(
                    () => _mflTaskService.RejectMultipleMflTasks(new List<AddDeviceToMflTask> { View.Task }, enforceDeleteTemporaryDevice: false),
                    () => _mflTaskService.RejectMultipleMflTasks(new List<AddDeviceToMflTask> { View.Task }, enforceDeleteTemporaryDevice: true));
            });

            SendTaskSavedEvent();

            View.CloseShell(true);
        }

        public void ForwardTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Forward))
            {
                return;
            }

            // The handler is subscribed before the picker opens because the selection arrives as a
            // NodeSelectedEvent, and the actual forwarding happens in NodeSelectedForForwardTask.
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(NodeSelectedForForwardTask);

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.SelectNodeShell,
                    Parameter = CreateSelectNodeParameterToSelectMfl()
                });

            // Unsubscribing once the picker returns keeps later node selections in this session
            // from forwarding the task again.
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(NodeSelectedForForwardTask);
        }

        public void TriggerRefreshTaskViewEvent()
        {
            // The task type is the payload, so only task views for AddDeviceToMflTask reload.
            SessionEventAggregator.GetEvent<RequestReloadTaskViewEvent>().Publish(typeof(AddDeviceToMflTask));
        }

        public void SelectMflButtonClicked()
        {
            // Ignored while OnViewLoadedAsync is still loading.
            if (_loadingSuspender.IsSuspended)
            {
                return;
            }

            // Same subscribe-open-unsubscribe pattern as ForwardTask, but the selected node
            // becomes the task's new target through MflSelected.
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(MflSelected);

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.SelectNodeShell,
                    Parameter = CreateSelectNodeParameterToSelectMfl()
                });

            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(MflSelected);
        }

        public void Close()
        {
            // Passes false, unlike the action methods, which close with true after saving.
            View.CloseShell(false);
        }

        public void CancelTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Cancel))
            {
                return;
            }

            View.DoActionWithWaitCursor(() =>
            {
                // Same two-step retry as RejectTask, using the cancel-specific prompt and error
                // message.
                RetryCancelWithEnforcedDeletionOfTemporaryDevice(
                    () => _mflTaskService.CancelMultipleMflTasks(new List<AddDeviceToMflTask> { View.Task }, enforceDeleteTemporaryDevice: false),
                    () => _mflTaskService.CancelMultipleMflTasks(new List<AddDeviceToMflTask> { View.Task }, enforceDeleteTemporaryDevice: true));
            });

            SendTaskSavedEvent();

            View.CloseShell(true);
        }

        public void UpdateViewButtons()
        {
            if (_loadingSuspender.IsSuspended)
            {
                return;
            }

            // Commit needs four things: the permission, a loaded device, a device that is not
            // Locked and filled mandatory fields. For example, a Locked device keeps Commit
            // disabled even when IsCommittingAllowed is present.
            View.EnableCommitButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsCommittingAllowed) && View.Device != null && View.Device.DeviceStatus != DeviceStatus.Locked && View.CheckMandatoryFields());
            View.EnableCancelButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsCancelingAllowed));
            View.EnableAddRecipientToTaskButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsAddingRecipientsAllowed));
            // Unlike the other buttons, deletion depends on the selected recipient and the current
            // user, not just on an allowed function.
            View.EnableDeleteRecipientToTaskButton(SelectedTaskRecipientCanBeDeleted());
            View.EnableInquiryTaskButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsAddingInquiryTaskAllowed));
            View.EnableForwardTaskToNodeButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsForwardingToNodeAllowed));
            View.EnableRejectButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsRejectingAllowed));
            View.EnableProtocolButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingCommentAllowed));
            View.EnableUpdateNode(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingNodeAllowed));
            View.EnableSendToSenderButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsSendingToSenderAllowed));
            View.EnableSendToRecipientButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsSendingToRecipientAllowed));
            View.EnableReadRequestedNode(View.RequestedNode != null);
            View.EnableReadTargetNode(View.TargetNode != null);
            View.EnableDeviceDetailsButton();
            // Read/unread toggling is always available and save-and-close always disabled in this
            // view, whatever the task's permissions are.
            View.EnableReadUnreadTaskButton(true);
            View.EnableSaveAndCloseButton(false);
        }

        public async void AddRecipientToTask()
        {
            try
            {
                // The picker reports chosen users through UsersSelectedEvent.
                // UsersSelectedForAddRecipientToTask does the server call and the local list
                // update.
                SessionEventAggregator.GetEvent<UsersSelectedEvent>().Subscribe(UsersSelectedForAddRecipientToTask);

                _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                    new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId,
                        ShellName = ShellCreatorNames.SelectUserShell,
                        Parameter = CreateSelectUserParameter()
                    });

                SessionEventAggregator.GetEvent<UsersSelectedEvent>().Unsubscribe(UsersSelectedForAddRecipientToTask);
                // Comments are reloaded because adding recipients writes a protocol entry on the
                // server.
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);

                UpdateViewButtons();
            }
            catch (OperationCanceledException) { }
        }

        public void SendTaskToSender()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.ReturnToSender))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => _mflTaskService.SendMultipleMflTasksToSender(new List<AddDeviceToMflTask> { View.Task }));

            SendTaskSavedEvent();

            View.CloseShell(true);
        }

        public void SendTaskToRecipient()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.ReturnToRecipient))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => _mflTaskService.SendMultipleMflTasksToRecipient(new List<AddDeviceToMflTask> { View.Task }));

            SendTaskSavedEvent();

            View.CloseShell(true);
        }

        public void ShowDeviceDetails()
        {
            // Without a device id there is nothing for the detail shell to load, so the click is
            // ignored.
            if (View.Device == null || !View.Device.Id.HasValue)
            {
                return;
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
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

        public async void DeleteRecipientFromTask()
        {
            try
            {
                // The confirmation is shown before the id check, so the user is asked even when
                // the recipient has no id and nothing would then be removed.
                if (!ShowConfirmDeletion(View.ParentFormOrSelf, View.SelectedRecipient.User.UserName) || !View.SelectedRecipient.User.Id.HasValue)
                {
                    return;
                }

                if (!GetProtocolEntryForTaskAction(TaskAction.RemoveRecipient))
                {
                    return;
                }

                // Captured before the recipient is removed from the task and the view, so the
                // final self-removal check doesn't read View.SelectedRecipient again.
                var selectedRecipientId = View.SelectedRecipient.User.Id.Value;

                View.DoActionWithWaitCursor(
                    () => { _mflTaskService.RemoveRecipientsMultipleMflTasks(new List<Task> { View.Task }, new List<int> { selectedRecipientId }); });

                // The local task and grid are updated by hand to mirror the server change instead
                // of reloading the whole task.
                View.Task.Recipients.Remove(View.SelectedRecipient);
                View.RemoveSelectedRecipient();
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);

                SendTaskSavedEvent();

                // If users removed themselves as recipients, the shell closes after saving.
                if (selectedRecipientId == _applicationContextProvider.User.LoggedInUser.Id.Value)
                {
                    View.CloseShell(true);
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// The server call is synchronous and runs before the local IsUnread flag changes. The flag
        /// changes only if the call returns.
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
            _cancellationTokenSource.Cancel();
        }

        public void ShowNodeDetails(int nodeId)
        {
            // EditMode comes from the base presenter, so the node detail shell opens in the same
            // mode as this view.
            var parameter = new NodeDetailParameter
            {
                CallingForm = View.ParentFormOrSelf,
                NodeId = nodeId,
                EditMode = EditMode
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.NodeDetail,
                    Parameter = parameter
                });
        }

        public void ShowContactPersons(int nodeId)
        {
            // The node is loaded synchronously. A missing node or one without an id ends the
            // method silently.
            var node = _nodeService.LoadNodeById(nodeId);
            if (node == null || !node.Id.HasValue)
            {
                return;
            }

            // The responsible persons come from the permission service, and the message below
            // refers to the node or a node above it.
            List<User> persons = _permissionService.GetNodeManager(node.Id.Value);

            // When the list is null or empty, a message box is shown instead of an empty user
            // detail shell.
            if (persons == null || persons.Count == 0)
            {
                View.ShowMessageBox(StringResources.LID_NoResponsiblePersonDefinedForThisNodeOrAbove, StringResources.LID_StructureNodeResponsiblePersons);
                return;
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.UserDetail,
                    Parameter = new PersonWithContactDataParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        ListOfUser = persons,
                        Caption = StringResources.LID_StructureNodeResponsiblePersons,
                        ItemForStatusBar = node,
                        EditMode = false,
                        AllowSwitchEditMode = true
                    }
                });
        }

        public void NavigateToNode(int nodeId)
        {
            SessionEventAggregator.GetEvent<NavigateToEvent>().Publish(nodeId);
        }

        public async void AddTaskProtocol()
        {
            try
            {
                // The parameter object is kept so its Result and Comment can be read once the
                // comment shell has returned.
                var parameterTaskBaseComment = new TaskBaseCommentParameter { CallingForm = View.ParentFormOrSelf };

                _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                    new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId,
                        ShellName = ShellCreatorNames.TaskBaseComment,
                        Parameter = parameterTaskBaseComment
                    });

                // This dialog is checked for Ok, whereas protocol entries for task actions require
                // Yes. An empty comment is treated as a cancel.
                if (parameterTaskBaseComment.Result != ResultParameter.ResultEnum.Ok || string.IsNullOrEmpty(parameterTaskBaseComment.Comment))
                {
                    return;
                }

                View.Task.ProtocolEntryToAdd = parameterTaskBaseComment.Comment;
                _taskService.AddTaskComment(View.Task);

                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                // Publishes the same TaskSavedEvent that SendTaskSavedEvent would.
                _eventAggregator.GetEvent<TaskSavedEvent>().Publish(View.Task);
            }
            catch (OperationCanceledException) { }
        }

        public async System.Threading.Tasks.Task OnViewLoadedAsync()
        {
            // A new source is created for each load, replacing any earlier one that
            // CancelPendingRequests may have cancelled.
            _cancellationTokenSource = new CancellationTokenSource();

            // Registered before the try, so inquiry-task notifications are handled even if loading
            // is cancelled; OnViewCleanup unregisters them.
            RegisterEvents();

            try
            {
                using (_loadingSuspender.Suspend())
                {
                    var parameter = (TaskEditAddDeviceToMflTaskParameter)Parameter;
                    // The task from the shell parameter is shown right away. The fresh copy from
                    // the server replaces it a few lines below.
                    View.Task = parameter.Task;

                    // A preview of the device is assigned if one exists, so the view has a device
                    // before the slower full device load in SetDeviceIfItExists.
                    _composedDeviceService.GetComposedDevicePreviewForDetailControlAndAssignIfExists(
                        View.Task.DeviceId, c => View.Device = c);
                    View.Task = (AddDeviceToMflTask)await _taskService.GetTaskByIdAsync(parameter.Task.Id.Value, _cancellationTokenSource.Token);

                    // The loads run one after another on the same token, so a cancellation stops
                    // the remaining ones.
                    await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                    await LoadNodesAsync(_cancellationTokenSource.Token);
                    await SetDeviceIfItExists(_cancellationTokenSource.Token);

                    // When the user is logged in as someone else, the task is not marked as read.
                    if (!_applicationContextProvider.User.IsLoginAs)
                    {
                        // Not awaited, so the buttons update without waiting for the mark-as-read
                        // round trip.
                        TaskExtensions.FireAndForget(MarkTaskAsReadAsync(_cancellationTokenSource.Token));
                    }
                }
                // Called after the suspender is disposed; inside the using block it would return
                // immediately.
                UpdateViewButtons();
            }
            catch (OperationCanceledException) { }
        }

        public void ShowAccompanyingInquiryTasks()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = _applicationContextProvider.SessionManager.GetFirstSession().SessionId,
                    ShellName = ShellCreatorNames.ShowAccompanyingInquiryTasks,
                    Parameter = new ShowAccompanyingInquiryTasksParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        InquiredTask = View.Task,
                    }
                });
        }

        public override void OnViewCleanup()
        {
            // Removes the InquiryTaskSaved subscription made in RegisterEvents before base cleanup
            // runs.
            UnregisterEvents();
            base.OnViewCleanup();
        }

        private void RegisterEvents()
        {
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
                // Inquiry-task events are published for every task, so only those carrying this
                // task's id trigger a comment reload.
                if (taskId == View.Task.Id.Value)
                {
                    await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                }
            }
            catch (OperationCanceledException) { }
        }

        private async System.Threading.Tasks.Task MarkTaskAsReadAsync(CancellationToken cancellationToken)
        {
            await _taskService
                    .MarkTaskAsReadAsync(View.Task.Id.Value, cancellationToken)
                    .WithCancellation(cancellationToken);
            // Runs only after the server call completes without cancellation. The local flag and
            // the TaskSavedEvent then follow the server state.
            View.Task.IsUnread = false;
            SendTaskSavedEvent();
        }

        private bool SelectedTaskRecipientCanBeDeleted()
        {
            // The current user's own recipient entry, or null when that user is not a recipient.
            // The permission helper decides using it, the selection and the recipient count.
            TaskRecipient currentRecipient = View.Task.Recipients.FirstOrDefault(r => r.User.Id == _applicationContextProvider.User.Id);
            return HasPermissionForTaskRecipients.Remove(View.Task, View.SelectedRecipient, View.RecipientsCount, currentRecipient);
        }

        private async System.Threading.Tasks.Task LoadNodesAsync(CancellationToken cancellationToken)
        {
            // One request fetches both the requested node and the target node. Ids that the
            // service doesn't return leave the matching view property unchanged.
            var filteredNodes = await _nodeService
                .LoadNodesByIdsAsync(new List<int> { View.Task.RequestedNodeId, View.Task.NodeId }, cancellationToken)
                .WithCancellation(cancellationToken);

            // For example, with RequestedNodeId 5 and NodeId 7 and only node 7 returned,
            // TargetNode is set and RequestedNode keeps its previous value. If both ids are equal,
            // both properties get the same node.
            if (filteredNodes.Any(n => n.Id.Value == View.Task.NodeId))
            {
                View.TargetNode = filteredNodes.First(n => n.Id.Value == View.Task.NodeId);
            }

            if (filteredNodes.Any(n => n.Id.Value == View.Task.RequestedNodeId))
            {
                View.RequestedNode = filteredNodes.First(n => n.Id.Value == View.Task.RequestedNodeId);
            }
        }

        private void SendTaskSavedEvent()
        {
            _eventAggregator.GetEvent<TaskSavedEvent>().Publish(View.Task);
        }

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

            // Any result other than Yes aborts the calling action before any server call is made.
            if (protocolParameter.Result != ResultParameter.ResultEnum.Yes)
            {
                return false;
            }

            // Every action that follows sends View.Task, so the comment reaches the server with
            // it.
            View.Task.ProtocolEntryToAdd = protocolParameter.Comment;

            return true;
        }

        private void RetryCancelWithEnforcedDeletionOfTemporaryDevice(Action executeWithoutEnforcingToDeleteTemporaryDevice, Action executeOnlyIfDeviceIsStillInUse)
        {
            try
            {
                executeWithoutEnforcingToDeleteTemporaryDevice();
            }
            catch (DeviceIsStillInUseException)
            {
                // If the user declines, the exception is swallowed and the method returns
                // normally, so CancelTask still publishes TaskSavedEvent and closes the shell.
                if (View.AskForEnforceCancelTask())
                {
                    try
                    {
                        executeOnlyIfDeviceIsStillInUse();
                    }
                    catch (DeviceIsStillInUseException)
                    {
                        // The enforced attempt failing again with the same exception only produces
                        // a message. Other exceptions propagate to the caller.
                        View.ShowCouldNotCancelTaskMessage();
                    }
                }
            }
        }

        private void RetryRejectWithEnforcedDeletionOfTemporaryDevice(Action executeWithoutEnforcingToDeleteTemporaryDevice, Action executeOnlyIfDeviceIsStillInUse)
        {
            try
            {
                executeWithoutEnforcingToDeleteTemporaryDevice();
            }
            catch (DeviceIsStillInUseException)
            {
                // Mirrors the cancel variant. Declining also lets RejectTask continue to its saved
                // event and close.
                if (View.AskForEnforceRejectTask())
                {
                    try
                    {
                        executeOnlyIfDeviceIsStillInUse();
                    }
                    catch (DeviceIsStillInUseException)
                    {
                        View.ShowCouldNotRejectTaskMessage();
                    }
                }
            }
        }

        private SelectNodeParameter CreateSelectNodeParameterToSelectMfl()
        {
            int? targetNodeId = null;
            if (View.TargetNode != null)
            {
                // Preselects the current target node in the picker if one is loaded; otherwise
                // nothing is preselected.
                targetNodeId = View.TargetNode.Id;
            }

            return new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                Caption = "LID_SelectNodeShell_ChooseMfl",
                PreselectedNodeId = targetNodeId,
                AllowMultiSelection = false,
                Nodes = _nodeService.GetNodesForEditMflTask(CurrentOemId.GetValueOrDefault())
            };
        }

        private SelectUserParameter CreateSelectUserParameter()
        {
            return new SelectUserParameter
            {
                CallingForm = View.ParentFormOrSelf,
                GridSelectionMode = GridSelectionMode.MultiSelectionMode,
                UsersWhichAreAlreadySelectedByUserName = new List<string>(View.Task.ToUsers.Replace(" ", string.Empty).Split(';'))
            };
        }

        private async System.Threading.Tasks.Task LoadTaskCommentsAsync(int taskId, CancellationToken cancellationToken)
        {
            var lastProtokollEntries = await _taskService
                .GetProtocolEntriesForTaskAsync(taskId, cancellationToken)
                .WithCancellation(cancellationToken);

            // ToList makes a fresh list. The view's comment history then shares that same list
            // with the task.
            View.Task.TaskComments = lastProtokollEntries.EmptyListIfNull().ToList();
            View.CommentHistory = View.Task.TaskComments;
        }

        private async System.Threading.Tasks.Task SetDeviceIfItExists(CancellationToken cancellationToken)
        {
            // Tasks with a TaskDevice load the composed device. Otherwise the device is taken from
            // the last device history entry.
            var device = View.Task.TaskDevice != null
                ? await _composedDeviceService
                    .GetComposedDeviceWithPureDeviceDataAsync(View.Task.DeviceId, cancellationToken)
                    .WithCancellation(cancellationToken)
                : await _deviceService
                    .GetLastDeviceHistoryEntryByDeviceIdAsync(View.Task.DeviceId, cancellationToken)
                    .WithCancellation(cancellationToken);

            // A null result keeps whatever device the preview in OnViewLoadedAsync already
            // assigned.
            if (device != null)
            {
                View.Device = device;
            }

            if (View.Task.TaskDevice == null)
            {
                // Without a TaskDevice, the extra device grid menu entries are hidden.
                View.HideAdditionalDeviceGridContextMenuEntries();
            }
        }

        private void MflSelected(Node node)
        {
            // The local task is updated before the server call, so the view shows the new node
            // even if the wait-cursor action fails.
            View.Task.NodeId = node.Id.Value;
            View.Task.NodeNamePath = node.NodeNamePath;
            View.TargetNode = node;
            // The task is assigned to itself so the View.Task setter runs again and picks up the
            // changed node fields.
            View.Task = View.Task;

            View.DoActionWithWaitCursor(() => _mflTaskService.UpdateNodeInMflTasks(View.Task.Id.Value, View.Task.NodeId));

            SendTaskSavedEvent();

            UpdateViewButtons();
        }

        private void NodeSelectedForForwardTask(Node node)
        {
            try
            {
                // Runs inside the NodeSelectedEvent handler, while the picker shell opened by
                // ForwardTask is still active.
                View.DoActionWithWaitCursor(
                    () => _mflTaskService.ForwardMultipleMflTasks(new List<AddDeviceToMflTask> { View.Task }, node.Id.Value));

                SendTaskSavedEvent();

                View.CloseShell(true);
            }
            catch (NoPersonsResponsibleForNodeAreFoundException)
            {
                View.ShowNoPersonsResponsibleForNodeWereFoundMessage();
            }
        }

        private void UsersSelectedForAddRecipientToTask(List<User> users)
        {
            // The protocol comment is asked after the users are picked. Declining drops the
            // selection without any server call.
            if (!GetProtocolEntryForTaskAction(TaskAction.AddRecipients))
            {
                return;
            }

            View.DoActionWithWaitCursor(
                () => _mflTaskService.AddRecipientsMultipleMflTasks(new List<AddDeviceToMflTask> { View.Task }, users.Select(x => x.Id.Value).ToList()));

            // Each picked user is added to both the task and the grid as a non-default recipient,
            // mirroring the server change without a reload.
            foreach (var user in users)
            {
                var newRecipient = new TaskRecipient { IsDefault = false, User = user };
                View.Task.Recipients.Add(newRecipient);
                View.AddNewRecipient(newRecipient);
            }

            SendTaskSavedEvent();
        }
    }
}
