/*
 * Drives the edit dialog for a task that requests approval to add a device to a project. It loads
 * the task, its comment history, its nodes and its device into the view, then sends commit,
 * reject, cancel, forward, send-back and recipient changes to the project task service. Each
 * state-changing action first asks for a protocol entry through GetProtocolEntryForTaskAction and
 * goes on only on a Yes result. It then calls the service under a wait cursor, publishes
 * TaskSavedEvent and usually closes the shell. Node and user selection dialogs are opened by
 * publishing CreateShellEvent, with a session-level handler subscribed only around that publish
 * call. OnViewLoadedAsync must run before the other async members, because it creates the
 * cancellation token source they all use.
 */
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Navigation;
using Lanvolia.WcfClient.Common.Events.Tasks;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Evlevel.Common.Extensions;
using Task = System.Threading.Tasks.Task;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
    public class TaskEditRequestDeviceAprovalForProjectPresenter : SessionPresenter<ITaskEditRequestDeviceAprovalForProjectView>, ITaskEditRequestDeviceAprovalForProjectPresenter
    {
        private readonly ITaskService _taskService;
        private readonly IProjectTaskService _projectTaskService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly INodeService _nodeService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IPermissionService _permissionService;
        private readonly IComposedDeviceService _composedDeviceService;
        private readonly IDeviceService _deviceService;

        /// <summary>
        /// Held suspended while OnViewLoadedAsync loads the task. UpdateViewButtons and both
        /// select-node buttons return early while it is suspended, so buttons are not enabled from
        /// a half-loaded task.
        /// </summary>
        private readonly Suspender _loadingSuspender = new Suspender();
        /// <summary>
        /// Created only in OnViewLoadedAsync and cancelled by CancelPendingRequests. Every async
        /// reload here passes its token; the resulting OperationCanceledException is swallowed by
        /// the async void callers.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Only stores the injected services. Nothing is loaded until OnViewLoadedAsync runs.
        /// </summary>
        public TaskEditRequestDeviceAprovalForProjectPresenter(
            IComposedDeviceService composedDeviceService,
            IDeviceService deviceService,
            ITaskService taskService,
            IProjectTaskService projectTaskService,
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
            _projectTaskService = projectTaskService;
            _applicationContextProvider = applicationContextProvider;
            _nodeService = nodeService;
            _eventAggregator = eventAggregator;
            _permissionService = permissionService;
        }

        /// <summary>
        /// The single task is wrapped in a one-element list for the batch commit call. If the
        /// protocol dialog is not answered with Yes, nothing is sent and the shell stays open.
        /// </summary>
        public void CommitTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Commit))
            {
                return;
            }

            View.DoActionWithWaitCursor(
                () =>
                    _projectTaskService.CommitProjectTask(
                        new List<AddDeviceToProjectTask> { View.Task }));

            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        /// <summary>
        /// First rejects without forcing deletion of the temporary device. On
        /// DeviceIsStillInUseException, the helper asks the user and retries with
        /// enforceDeleteTemporaryDevice set to true.
        /// </summary>
        public void RejectTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Reject))
            {
                return;
            }

            View.DoActionWithWaitCursor(
                () =>
                {
                    RetryRejectWithEnforcedDeletionOfTemporaryDevice(
                        () => _projectTaskService.RejectMultipleProjectTasks(
                            new List<AddDeviceToProjectTask> { View.Task }, enforceDeleteTemporaryDevice: false),
                        () => _projectTaskService.RejectMultipleProjectTasks(
                            new List<AddDeviceToProjectTask> { View.Task }, enforceDeleteTemporaryDevice: true));
                });
            // The retry helper handles the in-use exception itself, so the saved event and close
            // run here whether or not the user accepted the forced retry.
            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        /// <summary>
        /// NodeToForwardToSelected performs the forward and closes the shell. It is subscribed only
        /// while the select-node shell is published, so NodeSelectedEvent publications from other
        /// dialogs do not forward this task.
        /// </summary>
        public void ForwardTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Forward))
            {
                return;
            }

            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(NodeToForwardToSelected);

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.SelectNodeShell,
                    Parameter = CreateSelectNodeParameterToForwardTask()
                });

            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(NodeToForwardToSelected);
        }

        /// <summary>
        /// Asks the task view to reload, passing a task type as the event payload.
        /// </summary>
        public void TriggerRefreshTaskViewEvent()
        {
            SessionEventAggregator.GetEvent<RequestReloadTaskViewEvent>().Publish(typeof(AddDeviceToMflTask));
        }

        /// <summary>
        /// Lists nodes for project tasks (SelectNode(true)). It is ignored while the view is still
        /// loading.
        /// </summary>
        public void SelectProjectButtonClicked()
        {
            if (_loadingSuspender.IsSuspended)
            {
                return;
            }

            SelectNode(true);
        }

        /// <summary>
        /// Lists nodes for Mfl tasks (SelectNode(false)). It is ignored while the view is still
        /// loading.
        /// </summary>
        public void SelectMflButtonClicked()
        {
            if (_loadingSuspender.IsSuspended)
            {
                return;
            }

            SelectNode(false);
        }

        /// <summary>
        /// Closes with a false result and without calling any service.
        /// </summary>
        public void Close()
        {
            View.CloseShell(false);
        }

        /// <summary>
        /// Uses the same two-step pattern as RejectTask, with the cancel-specific confirmation and
        /// failure messages.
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
                    RetryCancelWithEnforcedDeletionOfTemporaryDevice(
                        () => _projectTaskService.CancelMultipleProjectTasks(
                            new List<AddDeviceToProjectTask> { View.Task }, enforceDeleteTemporaryDevice: false),
                        () => _projectTaskService.CancelMultipleProjectTasks(
                            new List<AddDeviceToProjectTask> { View.Task }, enforceDeleteTemporaryDevice: true));
                });

            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        /// <summary>
        /// The user selection handler runs the protocol prompt and the add itself. Afterwards
        /// comments are reloaded and buttons refreshed, whether or not any users were selected.
        /// </summary>
        public async void AddRecipientToTask()
        {
            try
            {
                SessionEventAggregator.GetEvent<UsersSelectedEvent>().Subscribe(UsersSelectedForAddRecipientToTask);

                _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                    new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId,
                        ShellName = ShellCreatorNames.SelectUserShell,
                        Parameter = CreateSelectUserParameter(),
                    });

                SessionEventAggregator.GetEvent<UsersSelectedEvent>().Unsubscribe(UsersSelectedForAddRecipientToTask);
                // Needs the token source created in OnViewLoadedAsync. A cancellation ends the
                // method silently, before UpdateViewButtons.
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                UpdateViewButtons();
            }
            catch(OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Returns the task to its sender after a confirmed protocol entry, then publishes the save
        /// and closes.
        /// </summary>
        public void SendTaskToSender()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.ReturnToSender))
            {
                return;
            }

            View.DoActionWithWaitCursor(
                () => _projectTaskService.SendMultipleProjectTasksToSender(new List<AddDeviceToProjectTask> { View.Task }));

            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        /// <summary>
        /// Returns the task to its recipient after a confirmed protocol entry, then publishes the
        /// save and closes.
        /// </summary>
        public void SendTaskToRecipient()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.ReturnToRecipient))
            {
                return;
            }

            View.DoActionWithWaitCursor(
                () => _projectTaskService.SendMultipleProjectTasksToRecipient(new List<AddDeviceToProjectTask> { View.Task }));

            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        /// <summary>
        /// Opens the device in read-only mode. It does nothing when no device is loaded or the
        /// device has no Id.
        /// </summary>
        public void ShowDeviceDetails()
        {
            if (View.Device?.Id == null)
            {
                return;
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.DeviceDetailShell,
                    Parameter = new DeviceDetailParameter { CallingForm = View.ParentFormOrSelf, DeviceIdToLoad = View.Device.Id.Value, ReadOnly = true }
                });
        }

        /// <summary>
        /// Assumes a recipient is selected. The order is: confirm deletion by user name, require a
        /// user Id, then ask for the protocol entry; the service is called only after all three
        /// pass.
        /// </summary>
        public async void DeleteRecipientFromTask()
        {
            try
            {
                if (!ShowConfirmDeletion(View.ParentFormOrSelf, View.SelectedRecipient.User.UserName) 
                    || !View.SelectedRecipient.User.Id.HasValue)
                {
                    return;
                }

                if (!GetProtocolEntryForTaskAction(TaskAction.RemoveRecipient))
                {
                    return;
                }

                // The Id is captured before the recipient is removed from the task and view,
                // because it is still needed for the close check afterwards.
                var selectedRecipientId = View.SelectedRecipient.User.Id.Value;

                View.DoActionWithWaitCursor(() => {
                    _projectTaskService.RemoveRecipientsMultipleProjectTasks(
                        new List<Lanvolia.WcfClient.Common.Entities.Tasks.Task> {View.Task}, new List<int> {selectedRecipientId});
                });

                // The local recipient list and the grid are updated only after the service call,
                // so an exception from the call leaves them unchanged.
                View.Task.Recipients.Remove(View.SelectedRecipient);
                View.RemoveSelectedRecipient();
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                SendTaskSavedEvent();

                // If the logged-in user removed themselves, the shell closes with a true result.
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
        /// Calls the service synchronously, then mirrors the flag on the local task. The saved
        /// event then lets other views pick up the new read state.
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
        /// Opens node details in the presenter's current EditMode.
        /// </summary>
        public void ShowNodeDetails(int nodeId)
        {
            var param = new NodeDetailParameter
            {
                CallingForm = View.ParentFormOrSelf,
                NodeId = nodeId,
                EditMode = this.EditMode
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.NodeDetail,
                    Parameter = param
                });
        }

        /// <summary>
        /// Returns silently if the node cannot be loaded or has no Id. A null or empty manager list
        /// shows a message instead of the contact shell.
        /// </summary>
        public void ShowContactPersons(int nodeId)
        {
            var sourceNode = _nodeService.LoadNodeById(nodeId);

            if (sourceNode?.Id == null)
            {
                return;
            }

            var listOfManager = _permissionService.GetNodeManager(sourceNode.Id.Value);

            if (listOfManager == null || listOfManager.Count == 0)
            {
                View.ShowMsgBox(Properties.StringResources.LID_NoResponsiblePersonDefinedForThisNodeOrAbove,
                    Properties.StringResources.LID_StructureNodeResponsiblePersons);
                return;
            }

            // This shell is published on the session aggregator, unlike the other shells here,
            // which use the global one.
            SessionEventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.UserDetail,
                Parameter = new PersonWithContactDataParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    ListOfUser = listOfManager,
                    Caption = Properties.StringResources.LID_StructureNodeResponsiblePersons,
                    ItemForStatusBar = sourceNode,
                    EditMode = false,
                    AllowSwitchEditMode = true
                }
            });
        }

        /// <summary>
        /// Navigation is requested by publishing the node id on the session aggregator.
        /// </summary>
        public void NavigateToNode(int nodeId)
        {
            SessionEventAggregator.GetEvent<NavigateToEvent>().Publish(nodeId);
        }

        /// <summary>
        /// Adds a free protocol comment that is not tied to a task action. The comment is saved
        /// through AddTaskComment, and then the history is reloaded.
        /// </summary>
        public async void AddTaskProtocol()
        {
            try
            {
                var parameter = new TaskBaseCommentParameter { CallingForm = View.ParentFormOrSelf };

                _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                    new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId,
                        ShellName = ShellCreatorNames.TaskBaseComment,
                        Parameter = parameter
                    });

                // Stops unless the dialog returned Ok with a non-empty comment.
                if (parameter.Result != ResultParameter.ResultEnum.Ok || string.IsNullOrEmpty(parameter.Comment))
                {
                    return;
                }

                View.Task.ProtocolEntryToAdd = parameter.Comment;
                _taskService.AddTaskComment(View.Task);
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                _eventAggregator.GetEvent<TaskSavedEvent>().Publish(View.Task);
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// The token source and the event subscription are set up first, so later handlers and
        /// reloads have a token to use.
        /// </summary>
        public async Task OnViewLoadedAsync()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            RegisterEvents();

            try
            {
                using (_loadingSuspender.Suspend())
                {
                    TaskEditAddDeviceToProjectTaskParameter param = (TaskEditAddDeviceToProjectTaskParameter)Parameter;

                    // The task from the parameter is shown first, and a device preview is assigned
                    // through the callback if one exists. The full task fetched by id then
                    // replaces it; the cast throws if the fetched task is another type.
                    View.Task = param.Task;
                    _composedDeviceService.GetComposedDevicePreviewForDetailControlAndAssignIfExists(View.Task.DeviceId, device => View.Device = device);

                    View.Task = (AddDeviceToProjectTask)await _taskService.GetTaskByIdAsync(param.Task.Id.Value, _cancellationTokenSource.Token);
                    // Comments, nodes and device load one after another, each honouring the same
                    // token.
                    await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                    await LoadNodesAsync(_cancellationTokenSource.Token);
                    await SetDeviceIfItExists(_cancellationTokenSource.Token);

                    // Marking as read is skipped when IsLoginAs is set. It is not awaited, so
                    // loading finishes without waiting for it.
                    if (!_applicationContextProvider.User.IsLoginAs)
                    {
                        MarkTaskAsReadAsync(_cancellationTokenSource.Token).FireAndForget();
                    }
                }

                // Runs after the using block has released the suspender; inside the block it would
                // return early. On cancellation the buttons keep their previous state.
                UpdateViewButtons();
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Uses the first session's id, not the current view's session.
        /// </summary>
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
                        InquiredTask = View.Task
                    }
                });
        }

        /// <summary>
        /// Commit is enabled only when the server allows it, a device is loaded, the device is not
        /// Erroneous and the mandatory fields are filled. The other action buttons mirror their
        /// AllowedTaskFunctions flags.
        /// </summary>
        public void UpdateViewButtons()
        {
            if (_loadingSuspender.IsSuspended)
            {
                return;
            }

            View.EnableCommitButton(
                View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsCommittingAllowed)
                        && View.Device != null 
                        && View.Device.DeviceStatus != DeviceStatus.Erroneous 
                        && View.CheckMandatoryFields());

            View.EnableCancelButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsCancelingAllowed));
            View.EnableAddRecipientToTaskButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsAddingRecipientsAllowed));
            View.EnableDeleteRecipientToTaskButton(SelectedTaskRecipientCanBeDeleted());
            View.EnableInquiryTaskButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsAddingInquiryTaskAllowed));
            View.EnableForwardTaskToNodeButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsForwardingToNodeAllowed));
            View.EnableRejectButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsRejectingAllowed));
            View.EnableAddProtocolButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingCommentAllowed));
            View.EnableUpdateNode(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingNodeAllowed));
            View.EnableSendToSenderButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsSendingToSenderAllowed));
            View.EnableSendToRecipientButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsSendingToRecipientAllowed));
            View.EnableReadRequestedNode(View.RequestedNode != null);
            View.EnableReadTargetNode(View.TargetNode != null);
            View.EnableDeviceDetailsButton();
            // Read/unread is always enabled. Save-and-close is always disabled, because each
            // action here sends its change to the services directly.
            View.EnableReadUnreadTaskButton(true);
            View.EnableSaveAndCloseButton(false);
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

        /// <summary>
        /// The source is recreated only in OnViewLoadedAsync. After this call, every await that
        /// uses its token throws OperationCanceledException.
        /// </summary>
        public void CancelPendingRequests()
        {
            _cancellationTokenSource.Cancel();
        }

        /// <summary>
        /// Removes the inquiry-task subscription before the base cleanup runs.
        /// </summary>
        public override void OnViewCleanup()
        {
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

        /// <summary>
        /// Saves of other tasks are ignored. For this task only the comment history is reloaded.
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
        /// The local unread flag is cleared only after the service call completes, and then the
        /// save is broadcast.
        /// </summary>
        private async Task MarkTaskAsReadAsync(CancellationToken cancellationToken)
        {
            await _taskService.MarkTaskAsReadAsync(View.Task.Id.Value, cancellationToken).WithCancellation(cancellationToken);
            View.Task.IsUnread = false;
            SendTaskSavedEvent();
        }

        private void SendTaskSavedEvent()
        {
            _eventAggregator.GetEvent<TaskSavedEvent>().Publish(View.Task);
        }

        /// <summary>
        /// Cancel is listed as a not-allowed result button. Any result other than Yes aborts the
        /// calling action. On Yes, the comment is stored on the task as it is, for the following
        /// service call to pick up.
        /// </summary>
        private bool GetProtocolEntryForTaskAction(TaskAction taskAction)
        {
            var parameter = new TaskProtocolParameter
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
                    Parameter = parameter
                });

            if (parameter.Result != ResultParameter.ResultEnum.Yes)
            {
                return false;
            }

            View.Task.ProtocolEntryToAdd = parameter.Comment;
            View.Task.ProtocolEntryToAdd = parameter.Comment;
            return true;
        }

        /// <summary>
        /// ToUsers is a semicolon-separated list of user names. Spaces are removed before
        /// splitting, so "u1; u2" becomes ["u1","u2"], while an empty string yields one empty
        /// entry. ToUsers must not be null.
        /// </summary>
        private SelectUserParameter CreateSelectUserParameter()
        {
            var parameter = new SelectUserParameter
            {
                CallingForm = View.ParentFormOrSelf,
                GridSelectionMode = GridSelectionMode.MultiSelectionMode,
                UsersWhichAreAlreadySelectedByUserName = new List<string>(View.Task.ToUsers.Replace(" ", string.Empty).Split(';'))
            };

            return parameter;
        }

        /// <summary>
        /// Preselects the current target node if one is loaded, and allows single selection only. A
        /// null OEM id becomes 0 through GetValueOrDefault.
        /// </summary>
        private SelectNodeParameter CreateSelectNodeParameterToForwardTask()
        {
            int? currentNodeId = null;
            if (View.TargetNode != null)
            {
                currentNodeId = View.TargetNode.Id;
            }

            return new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                Caption = "LID_SelectNodeShell_ChooseProject",
                PreselectedNodeId = currentNodeId,
                AllowMultiSelection = false,
                Nodes = _nodeService.GetNodesForCreateProjectTask(CurrentOemId.GetValueOrDefault())
            };
        }

        /// <summary>
        /// A null result becomes an empty list. It is stored on the task and shown as the view's
        /// comment history.
        /// </summary>
        private async Task LoadTaskCommentsAsync(int taskId, CancellationToken cancellationToken)
        {
            var comments =
                await _taskService.GetProtocolEntriesForTaskAsync(taskId, cancellationToken).WithCancellation(cancellationToken);
            View.Task.TaskComments = comments.EmptyListIfNull().ToList();
            View.CommentHistory = View.Task.TaskComments;
        }

        /// <summary>
        /// Both node ids are fetched in one call. Each view property is set only if its node came
        /// back, so a missing node leaves the property unchanged. If both ids are equal, the same
        /// node fills both properties.
        /// </summary>
        private async Task LoadNodesAsync(CancellationToken cancellationToken)
        {
            var nodes = await _nodeService.LoadNodesByIdsAsync(
                new List<int> { View.Task.RequestedNodeId, View.Task.NodeId }, cancellationToken)
                .WithCancellation(cancellationToken);

            if (nodes.Any(n => n.Id.Value == View.Task.NodeId))
            {
                View.TargetNode = nodes.First(n => n.Id.Value == View.Task.NodeId);
            }

            if (nodes.Any(n => n.Id.Value == View.Task.RequestedNodeId))
            {
                View.RequestedNode = nodes.First(n => n.Id.Value == View.Task.RequestedNodeId);
            }
        }

        /// <summary>
        /// Without a TaskDevice, the last history entry for the device id is loaded; otherwise the
        /// composed device is loaded. A null result keeps any preview assigned earlier.
        /// </summary>
        private async Task SetDeviceIfItExists(CancellationToken cancellationToken)
        {
            Device device = View.Task.TaskDevice == null
                ? await _deviceService.GetLastDeviceHistoryEntryByDeviceIdAsync(
                    View.Task.DeviceId, cancellationToken).WithCancellation(cancellationToken)
                : await _composedDeviceService.GetComposedDeviceWithPureDeviceDataAsync(View.Task.DeviceId, cancellationToken)
                    .WithCancellation(cancellationToken);

            if (device != null)
            {
                View.Device = device;
            }

            // Extra grid context-menu entries are hidden when the task carries no TaskDevice.
            if (View.Task.TaskDevice == null)
            {
                View.HideAdditionalDeviceGridContextMenuEntries();
            }
        }

        /// <summary>
        /// Nodes are loaded before the shell opens. NodeSelected is subscribed only for the
        /// duration of the publish.
        /// </summary>
        private void SelectNode(bool isProjectApproval)
        {
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(NodeSelected);
            var nodes = isProjectApproval
                ? _nodeService.GetNodesForEditProjectTask(CurrentOemId.GetValueOrDefault())
                : _nodeService.GetNodesForEditMflTask(CurrentOemId.GetValueOrDefault());

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.SelectNodeShell,
                    Parameter = CreateSelectNodeParameterToSelectProjectOrMfl(nodes)
                });

            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(NodeSelected);
        }

        /// <summary>
        /// Preselects the task's current node.
        /// </summary>
        private SelectNodeParameter CreateSelectNodeParameterToSelectProjectOrMfl(SelectNodeResponse selectNodeResponse)
        {
            return new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                Caption = "LID_SelectNodeShell_ChooseProject",
                PreselectedNodeId = View.Task.NodeId,
                Nodes = selectNodeResponse
            };
        }

        /// <summary>
        /// The task is updated locally and assigned back to View.Task, so the view setter runs
        /// again with the new node values. Then the node change is sent to the service, the save is
        /// broadcast and the buttons are refreshed.
        /// </summary>
        private void NodeSelected(Node node)
        {
            View.Task.NodeId = node.Id.Value;
            View.Task.NodeNamePath = node.NodeNamePath;
            View.TargetNode = node;
            View.Task = View.Task;

            View.DoActionWithWaitCursor(() => _projectTaskService.UpdateNodeInProjectTask(View.Task.Id.Value, node.Id.Value));

            View.DoActionWithWaitCursor(() => SendTaskSavedEvent());
            UpdateViewButtons();
        }

        /// <summary>
        /// Finds the current user's own recipient entry by user id. The selected recipient, the
        /// recipient count and that entry are passed to the permission helper.
        /// </summary>
        private bool SelectedTaskRecipientCanBeDeleted()
        {
            var ownUserRecipients = View.Task.Recipients.FirstOrDefault(r => r.User.Id == _applicationContextProvider.User.Id);

            return PermissionHelper.Tasks.HasPermissionForTaskRecipients.Remove(View.Task, View.SelectedRecipient, View.RecipientsCount, ownUserRecipients);
        }

        /// <summary>
        /// When no responsible persons are found for the chosen node, a message is shown. No saved
        /// event is sent and the shell stays open.
        /// </summary>
        private void NodeToForwardToSelected(Node node)
        {
            try
            {
                View.DoActionWithWaitCursor(
                    () =>
                        _projectTaskService.ForwardMultipleProjectTasks(new List<AddDeviceToProjectTask> { View.Task }, node.Id.Value));

                SendTaskSavedEvent();
                View.CloseShell(true);
            }
            catch (NoPersonsResponsibleForNodeAreFoundException)
            {
                View.ShowNoPersonsResponsibleForNodeWereFoundMessage();
            }
        }

        /// <summary>
        /// The protocol prompt comes after the users are chosen; declining it adds no one. Each
        /// user must have an Id for the service call.
        /// </summary>
        private void UsersSelectedForAddRecipientToTask(List<User> users)
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.AddRecipients))
            {
                return;
            }

            View.DoActionWithWaitCursor(
                () =>
                    _projectTaskService.AddRecipientsMultilpleProjectTasks(
                        new List<AddDeviceToProjectTask> { View.Task }, users.Select(x => x.Id.Value).ToList()));

            // Each new recipient is added as non-default to both the task and the view grid.
            foreach (var user in users)
            {
                var taskRecipient = new TaskRecipient()
                {
                    IsDefault = false,
                    User = user
                };

                View.Task.Recipients.Add(taskRecipient);
                View.AddNewRecipient(taskRecipient);
            }

            SendTaskSavedEvent();
        }

        /// <summary>
        /// Only DeviceIsStillInUseException is caught; other exceptions propagate. The forced
        /// action runs only if the user agrees. If it fails again with the same exception, a
        /// message is shown. Declining ends silently.
        /// </summary>
        private void RetryCancelWithEnforcedDeletionOfTemporaryDevice(Action executeWithoutEnforcingToDeleteTemporaryDevice, Action executeOnlyIfDeviceIsStillInUse)
        {
            try
            {
                executeWithoutEnforcingToDeleteTemporaryDevice();
            }
            catch (DeviceIsStillInUseException)
            {
                if (View.AskForEnforceCancelTask())
                {
                    try
                    {
                        executeOnlyIfDeviceIsStillInUse();
                    }
                    catch (DeviceIsStillInUseException)
                    {
                        View.ShowCouldNotCancelTaskMessage();
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the cancel helper, but with the reject-specific question and failure
        /// message.
        /// </summary>
        private void RetryRejectWithEnforcedDeletionOfTemporaryDevice(Action executeWithoutEnforcingToDeleteTemporaryDevice, Action executeOnlyIfDeviceIsStillInUse)
        {
            try
            {
                executeWithoutEnforcingToDeleteTemporaryDevice();
            }
            catch (DeviceIsStillInUseException)
            {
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
    }
}
