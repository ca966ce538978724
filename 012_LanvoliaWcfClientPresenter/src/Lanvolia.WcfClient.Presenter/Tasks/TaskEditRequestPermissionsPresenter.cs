/*
 * Drives the edit view of a request-node-permission task. On load it fetches a fresh copy of the
 * task, its comment history and its two nodes, and holds off button updates until all of that is
 * in place. Each workflow action asks for a protocol comment through a TaskComment shell, stores
 * it on the task, and calls the request-node-permission service with a one-element task list. It
 * then publishes TaskSavedEvent and usually closes the view. Shell results are read straight after
 * CreateShellEvent.Publish, and selection handlers are subscribed only for the span of that call.
 * The code therefore relies on the shell having finished by the time Publish returns.
 */
using Autofac;
using Lanvolia.Common;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Events.Navigation;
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
using Lanvolia.WcfClient.Presenter.PermissionHelper.Tasks;
using Lanvolia.WcfClient.Presenter.Properties;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Evlevel.Common.Extensions;
using TaskStatus = Lanvolia.WcfClient.Common.Enums.TaskStatus;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
    public class TaskEditRequestPermissionsPresenter : SessionPresenter<ITaskEditRequestPermissionsView>, ITaskEditRequestPermissionsPresenter
    {
        #region fields

        private readonly ITaskService _taskService;
        private readonly IRequestNodePermissionTaskService _requestNodePermissionTaskService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly INodeService _nodeService;
        private readonly IPermissionService _permissionService;
        /// <summary>
        /// While this is suspended, UpdateViewButtons returns at once, so the view is not enabled
        /// from a half-loaded task during OnViewLoadedAsync.
        /// </summary>
        private readonly Suspender _loadingSuspender = new Suspender();

        /// <summary>
        /// Created in OnViewLoadedAsync and shared by every async comment reload;
        /// CancelPendingRequests cancels it, and the awaiting methods then swallow the resulting
        /// OperationCanceledException.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        #endregion

        #region constructor

        public TaskEditRequestPermissionsPresenter(ITaskService taskService,
                                                   IRequestNodePermissionTaskService requestNodePermissionTaskService,
                                                   IApplicationContextProvider applicationContextProvider,
                                                   IShowMessage showMessage,
                                                   IEventAggregator eventAggregator,
                                                   INodeService nodeService,
                                                   IPermissionService permissionService)
            : base(applicationContextProvider, showMessage)
        {
            _taskService = taskService;
            _requestNodePermissionTaskService = requestNodePermissionTaskService;
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
            _nodeService = nodeService;
            _permissionService = permissionService;
        }

        #endregion

        #region methods

        /// <summary>
        /// Returns false only when the user cancels the comment dialog. Outside status
        /// InProcessRecipient, or when the user answers No, it returns true without contacting the
        /// service.
        /// </summary>
        public bool SaveAndClose()
        {
            if (View.Task.TaskStatus != TaskStatus.InProcessRecipient)
            {
                return true;
            }

            // Unlike GetProtocolEntryForTaskAction, no result buttons are excluded here, so Cancel
            // is offered and can stop the close.
            var taskProtocolParameter = new TaskProtocolParameter
            {
                CallingForm = View.ParentFormOrSelf,
                TaskAction = TaskAction.ReturnToRecipient
            };
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.TaskComment,
                Parameter = taskProtocolParameter
            });

            if (taskProtocolParameter.Result == ResultParameter.ResultEnum.Cancel)
            {
                return false;
            }
            if (taskProtocolParameter.Result == ResultParameter.ResultEnum.No)
            {
                return true;
            }

            // Any result other than Cancel or No gets here, and the comment must be on the task
            // before the service call reads it.
            View.Task.ProtocolEntryToAdd = taskProtocolParameter.Comment;
            View.DoActionWithWaitCursor(() => _requestNodePermissionTaskService.SendMultipleRequestNodePermissionTasksToRecipient(new List<Task>() { (Task)View.Task }));

            SendTaskSavedEvent();

            return true;
        }

        public void CommitRequestedPermissions()
        {
            // With nothing selected there is nothing to commit, so no comment dialog is shown.
            if (View.GetSelectedPermissions().Count <= 0)
            {
                return;
            }

            if (!GetProtocolEntryForTaskAction(TaskAction.Commit))
            {
                return;
            }

            // The selection is read again inside the lambda, so the list passed is whatever the
            // view holds when the wait-cursor action runs.
            View.DoActionWithWaitCursor(() => _requestNodePermissionTaskService.CommitRequestNodePermissionsTask(View.Task, View.GetSelectedPermissions()));
            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        public void RejectRequestedPermissions()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Reject))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => _requestNodePermissionTaskService.RejectMultipleRequestNodePermissionTasks(new List<Task>(){ (Task)View.Task }));
            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        /// <summary>
        /// Forwarding happens in NodeSelectedToForwardTo, which the node selection shell triggers
        /// by raising NodeSelectedEvent on the session aggregator.
        /// </summary>
        public void ForwardTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Forward))
            {
                return;
            }

            // Subscribing before Publish and unsubscribing right after limits the handler to this
            // one shell, so node selections made elsewhere in the session never forward the task.
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(NodeSelectedToForwardTo);
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectNodeShell,
                Parameter = CreateSelectNodeParameterToSelectTargetNodeAndForwardTask()
            });
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(NodeSelectedToForwardTo);
        }

        public void CancelTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Cancel))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => _requestNodePermissionTaskService.CancelMultipleRequestNodePermissionTasks(new List<Task>() { (Task)View.Task }));
            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        public void SendTaskToSender()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.ReturnToSender))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => _requestNodePermissionTaskService.SendMultipleRequestNodePermissionTasksToSender(new List<Task>() { (Task)View.Task }));
            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        public void SendTaskToRecipient()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.ReturnToRecipient))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => _requestNodePermissionTaskService.SendMultipleRequestNodePermissionTasksToRecipient(new List<Task> { (Task)View.Task }));
            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        /// <summary>
        /// Asks for confirmation, then a protocol comment, removes the selected recipient on the
        /// server and locally, and reloads the comments. It closes the view if the removed
        /// recipient was the logged-in user. A cancelled reload ends the method quietly, and the
        /// event and close steps after it are then skipped.
        /// </summary>
        public async void DeleteRecipientFromTask()
        {
            try
            {
                var confirmDelete = ShowConfirmDeletion(View.ParentFormOrSelf, View.SelectedRecipient.User.UserName);

                // A recipient without a user id cannot be passed to the service, so the method
                // stops even after the user has confirmed.
                if (!confirmDelete || !View.SelectedRecipient.User.Id.HasValue)
                {
                    return;
                }

                if (!GetProtocolEntryForTaskAction(TaskAction.RemoveRecipient))
                {
                    return;
                }

                // The id is captured before the recipient is removed from the task and view,
                // because it is still needed for the final comparison.
                var selectedRecipientId = View.SelectedRecipient.User.Id.Value;

                View.DoActionWithWaitCursor(() => _requestNodePermissionTaskService.RemoveRecipientsMultipleRequestNodePermissionTasks(new List<Task>() { (Task)View.Task }, new List<int> { selectedRecipientId }));
                View.Task.Recipients.Remove(View.SelectedRecipient);
                View.RemoveSelectedRecipient();

                // Refresh comment list
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                SendTaskSavedEvent();

                if (selectedRecipientId == _applicationContextProvider.User.LoggedInUser.Id.Value)
                {
                    View.CloseShell(true);
                }
            }
            catch (OperationCanceledException)
            {
                // NOOP
            }
        }

        /// <summary>
        /// The server call comes first and the local flag is set after it, so the flag changes only
        /// if the call returns normally.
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
            var inquiryTaskParameter = new TaskInquiryTaskParameter() { CallingForm = View.ParentFormOrSelf, InquiredTask = View.Task };
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.TaskInquiryTask,
                Parameter = inquiryTaskParameter,
            });
        }

        public void CancelPendingRequests()
        {
            _cancellationTokenSource.Cancel();
        }

        public void TriggerRefreshTaskViewEvent()
        {
            // The payload is a Type object; it is published on the session aggregator, not the
            // application-wide one.
            SessionEventAggregator.GetEvent<RequestReloadTaskViewEvent>().Publish(typeof(RequestManufacturerTask));
        }

        public void SelectNodeButtonClicked()
        {
            // Same subscribe, publish, unsubscribe pattern as ForwardTask, but the handler only
            // changes the task's target node locally instead of forwarding.
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(NewNodeSelected);
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectNodeShell,
                Parameter = CreateSelectNodeParameterToSelectTargetNodeAndForwardTask()
            });
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(NewNodeSelected);
        }

        public void Close()
        {
            View.CloseShell(false);
        }

        /// <summary>
        /// Each button follows one AllowedTaskFunction flag. Commit also needs all mandatory fields
        /// valid. Save-and-close is enabled if either comment or data updating is allowed, and the
        /// read/unread toggle is always enabled.
        /// </summary>
        public void UpdateViewButtons()
        {
            if (_loadingSuspender.IsSuspended)
            {
                return;
            }

            // Both sides of the commit condition must be true; for example, IsCommittingAllowed
            // with a missing mandatory field leaves the button disabled.
            View.EnableCommitButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsCommittingAllowed) && View.AllMandatoryFieldsAreValid());
            View.EnableCancelButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsCancelingAllowed));
            View.EnableAddRecipientToTaskButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsAddingRecipientsAllowed));
            View.EnableDeleteRecipientToTaskButton(SelectedTaskRecipientCanBeDeleted());
            View.EnableInquiryTaskButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsAddingInquiryTaskAllowed));
            View.EnableForwardTaskToNodeButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsForwardingToNodeAllowed));
            View.EnableAddProtocolButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingCommentAllowed));
            View.EnableOperatorRolesGroup(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingDataAllowed));
            View.EnableSelectProjectButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingNodeAllowed));
            View.EnableSendToSenderButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsSendingToSenderAllowed));
            View.EnableSendToRecipientButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsSendingToRecipientAllowed));
            View.EnableReadRequestedNode(View.RequestedNode != null);
            View.EnableReadTargetNode(View.TargetNode != null);
            View.EnableSaveAndCloseButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingCommentAllowed) ||
                                          View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingDataAllowed));
            View.EnableRejectButton(View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsRejectingAllowed));
            View.EnableReadUnreadTaskButton(true);
        }

        /// <summary>
        /// Recipients are added in UsersSelectedForAddRecipientToTask while the user shell runs.
        /// The comments are reloaded and the buttons refreshed even if the user picked nobody.
        /// </summary>
        public async void AddRecipientToTask()
        {
            try
            {
                SessionEventAggregator.GetEvent<UsersSelectedEvent>().Subscribe(UsersSelectedForAddRecipientToTask);
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.SelectUserShell,
                    Parameter = CreateSelectUserParameter(),
                });
                SessionEventAggregator.GetEvent<UsersSelectedEvent>().Unsubscribe(UsersSelectedForAddRecipientToTask);

                // Refresh comment list
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                UpdateViewButtons();
            }
            catch (OperationCanceledException)
            {
                // NOOP
            }
        }

        public void ShowNodeDetails(int nodeId)
        {
            var nodeParameter = new NodeDetailParameter()
            {
                CallingForm = View.ParentFormOrSelf,
                NodeId = nodeId,
                EditMode = EditMode
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.NodeDetail,
                Parameter = nodeParameter
            });
        }

        /// <summary>
        /// A node that cannot be loaded or has no id ends the method without feedback. A node with
        /// no managers shows a message box instead of the user detail shell.
        /// </summary>
        public void ShowContactPersons(int nodeId)
        {
            var node = _nodeService.LoadNodeById(nodeId);

            if (node == null || !node.Id.HasValue)
            {
                return;
            }

            var users = _permissionService.GetNodeManager(node.Id.Value);

            if (users == null || users.Count == 0)
            {
                View.ShowMessageBox(StringResources.LID_NoResponsiblePersonDefinedForThisNodeOrAbove, StringResources.LID_StructureNodeResponsiblePersons);
                return;
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.UserDetail,
                Parameter = new PersonWithContactDataParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    ListOfUser = users,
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

        /// <summary>
        /// Comments are added straight through the task service, without the protocol dialog used
        /// by the workflow actions.
        /// </summary>
        public async void AddProtocol()
        {
            try
            {
                var taskBaseCommentParameter = new TaskBaseCommentParameter { CallingForm = View.ParentFormOrSelf };

                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.TaskBaseComment,
                    Parameter = taskBaseCommentParameter
                });

                // Only an Ok result with a non-empty comment is saved; any other result, or an
                // empty text, leaves the task untouched.
                if (taskBaseCommentParameter.Result != ResultParameter.ResultEnum.Ok
                    || string.IsNullOrEmpty(taskBaseCommentParameter.Comment))
                {
                    return;
                }

                View.Task.ProtocolEntryToAdd = taskBaseCommentParameter.Comment;
                _taskService.AddTaskComment(View.Task);

                // Refresh comment list
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);

                _eventAggregator.GetEvent<TaskSavedEvent>().Publish(View.Task);
            }
            catch (OperationCanceledException)
            {
                // NOOP
            }
        }

        /// <summary>
        /// Must run before any method that reloads comments or cancels, since it creates the shared
        /// cancellation source and subscribes to InquiryTaskSavedEvent.
        /// </summary>
        public async System.Threading.Tasks.Task OnViewLoadedAsync()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            RegisterEvents();

            try
            {
                using (_loadingSuspender.Suspend())
                {
                    // The parameter's task supplies only the id; the next line replaces it with
                    // the server copy, cast to RequestNodePermissionTask.
                    View.Task = ((TaskEditRequestNodePermissionsParameter)Parameter).Task;
                    View.Task = (RequestNodePermissionTask)await _taskService.GetTaskByIdAsync(View.Task.Id.Value, _cancellationTokenSource.Token);

                    // The cancellation checks end the load before more server calls are made. They
                    // also skip UpdateViewButtons, so the buttons keep their initial state.
                    if (_cancellationTokenSource.IsCancellationRequested)
                    {
                        return;
                    }

                    await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                    await LoadNodesAsync(_cancellationTokenSource.Token);

                    if (_cancellationTokenSource.IsCancellationRequested)
                    {
                        return;
                    }

                    // Skipped under login-as, so viewing a task as another user does not mark it
                    // as read. The call is not awaited, so loading finishes without waiting for
                    // it.
                    if (!_applicationContextProvider.User.IsLoginAs)
                    {
                        MarkTaskAsReadAsync(_cancellationTokenSource.Token).FireAndForget();
                    }
                }

                // Called after the suspender is disposed; inside the using block it would return
                // at once.
                UpdateViewButtons();
            }
            catch (OperationCanceledException)
            {
                // NOOP
            }
        }

        /// <summary>
        /// The shell is opened for the first session's id, not View.CurrentSessionId as the other
        /// shells use.
        /// </summary>
        public void ShowAccompanyingInquiryTasks()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = _applicationContextProvider.SessionManager.GetFirstSession().SessionId,
                ShellName = ShellCreatorNames.ShowAccompanyingInquiryTasks,
                Parameter = new ShowAccompanyingInquiryTasksParameter()
                {
                    CallingForm = View.ParentFormOrSelf,
                    InquiredTask = View.Task
                },
            });
        }

        /// <summary>
        /// Unsubscribing before base cleanup stops InquiryTaskSaved from reaching this presenter
        /// after its view is gone.
        /// </summary>
        public override void OnViewCleanup()
        {
            UnregisterEvents();
            base.OnViewCleanup();
        }


        #endregion

        #region private methods

        private void RegisterEvents()
        {
            _eventAggregator.GetEvent<InquiryTaskSavedEvent>().Subscribe(InquiryTaskSaved);
        }

        private void UnregisterEvents()
        {
            _eventAggregator.GetEvent<InquiryTaskSavedEvent>().Unsubscribe(InquiryTaskSaved);
        }

        /// <summary>
        /// Inquiry tasks saved anywhere raise this event, so comments are reloaded only when the id
        /// matches this task.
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
                // NOOP
            }
        }

        /// <summary>
        /// Both nodes come from one call, and each view property is set only if its id is in the
        /// result. If RequestedNodeId and NodeId are both 7, the one node with id 7 fills both
        /// properties; a missing node leaves its property unchanged.
        /// </summary>
        private async System.Threading.Tasks.Task LoadNodesAsync(CancellationToken cancellationToken)
        {
            var nodes = await _nodeService
                .LoadNodesByIdsAsync(new List<int> { View.Task.RequestedNodeId, View.Task.NodeId }, cancellationToken)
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
        /// The local flag and the TaskSavedEvent follow only if the server call completes without
        /// cancellation.
        /// </summary>
        private async System.Threading.Tasks.Task MarkTaskAsReadAsync(CancellationToken cancellationToken)
        {
            await _taskService.MarkTaskAsReadAsync(View.Task.Id.Value, cancellationToken).WithCancellation(cancellationToken);
            View.Task.IsUnread = false;
            SendTaskSavedEvent();
        }

        /// <summary>
        /// The logged-in user's recipient entry may be null when that user is not a recipient; the
        /// permission helper receives it as found.
        /// </summary>
        private bool SelectedTaskRecipientCanBeDeleted()
        {
            var logInUserTaskRecipient = View.Task.Recipients
                .FirstOrDefault(r => r.User.Id == _applicationContextProvider.User.Id);

            return HasPermissionForTaskRecipients.Remove(View.Task, View.SelectedRecipient, View.RecipientsCount, logInUserTaskRecipient);
        }

        private void SendTaskSavedEvent()
        {
            _eventAggregator.GetEvent<TaskSavedEvent>().Publish(View.Task);
        }

        /// <summary>
        /// Cancel is removed from the dialog's buttons, and only Yes counts as consent. On Yes the
        /// comment is stored in ProtocolEntryToAdd, which the service calls after it take from
        /// View.Task, so it must run before them.
        /// </summary>
        private bool GetProtocolEntryForTaskAction(TaskAction taskAction)
        {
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
                Parameter = taskProtocolParameter
            });

            if (taskProtocolParameter.Result != ResultParameter.ResultEnum.Yes)
            {
                return false;
            }

            View.Task.ProtocolEntryToAdd = taskProtocolParameter.Comment;
            return true;
        }

        /// <summary>
        /// The already-selected list is built from ToUsers with spaces removed, split on
        /// semicolons; for example "u1; u2" gives ["u1", "u2"].
        /// </summary>
        private SelectUserParameter CreateSelectUserParameter()
        {
            var selectUserParameter = new SelectUserParameter();
            selectUserParameter.CallingForm = View.ParentFormOrSelf;
            selectUserParameter.GridSelectionMode = GridSelectionMode.MultiSelectionMode;
            selectUserParameter.UsersWhichAreAlreadySelectedByUserName = new List<string>(
                View.Task.ToUsers.Replace(" ", string.Empty).Split(';'));
            return selectUserParameter;
        }

        /// <summary>
        /// Caption is a resource key string. The node list depends on CurrentOemId, and the type's
        /// default is passed when it has no value.
        /// </summary>
        private SelectNodeParameter CreateSelectNodeParameterToSelectTargetNodeAndForwardTask()
        {
            return new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                Caption = "LID_SelectNodeShell_ChooseProject",
                PreselectedNodeId = View.Task.NodeId,
                Nodes = _nodeService.GetNodesForNodePermissionTask(CurrentOemId.GetValueOrDefault())
            };
        }

        /// <summary>
        /// A null result becomes an empty list, and the task and the view's comment history are
        /// given the same list.
        /// </summary>
        private async System.Threading.Tasks.Task LoadTaskCommentsAsync(int taskId, CancellationToken cancellationToken)
        {
            var taskComments = await _taskService.GetProtocolEntriesForTaskAsync(taskId, cancellationToken).WithCancellation(cancellationToken);
            View.Task.TaskComments = taskComments.EmptyListIfNull().ToList();
            View.CommentHistory = View.Task.TaskComments;
        }

        /// <summary>
        /// Updates the task's target node locally only; nothing is sent to the server here.
        /// </summary>
        private void NewNodeSelected(Node node)
        {
            View.Task.NodeId = node.Id.Value;
            View.Task.NodeNamePath = node.NodeNamePath;
            View.TargetNode = node;
            // Assigning the same task again makes the view's Task setter run once more, now with
            // the changed node fields.
            View.Task = View.Task;
            UpdateViewButtons();
        }

        /// <summary>
        /// When no responsible persons are found for the chosen node, the message is shown and the
        /// view stays open, so the user can try another node.
        /// </summary>
        private void NodeSelectedToForwardTo(Node node)
        {
            try
            {
                // The cast to int fails if the selected node has no id.
                View.DoActionWithWaitCursor(() => _requestNodePermissionTaskService.ForwardMultipleRequestNodePermissionTasks(
                    new List<Task> { (Task)View.Task }, (int)node.Id));
                SendTaskSavedEvent();
                View.CloseShell(true);
            }
            catch (NoPersonsResponsibleForNodeAreFoundException)
            {
                View.ShowNoPersonsResponsibleForNodeWereFoundMessage();
            }
        }

        /// <summary>
        /// Runs while the user selection shell is open; the protocol comment dialog appears for
        /// every selection that raises UsersSelectedEvent.
        /// </summary>
        private void UsersSelectedForAddRecipientToTask(List<User> users)
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.AddRecipients))
            {
                return;
            }

            // Every selected user must have an id, since the list is built with Id.Value.
            View.DoActionWithWaitCursor(
                () =>
                    _requestNodePermissionTaskService.AddRecipientsMultilpleRequestPermissionTasks(
                        new List<Task> { (Task)View.Task }, users.Select(x => x.Id.Value).ToList()));

            // Local recipients are added only after the service call returns, each as a
            // non-default recipient, so the task and the view list stay in step.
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
