/*
 * Drives the view for editing a task that requests a new device. OnViewLoadedAsync fills the view
 * with the freshly loaded task, the data needed to edit its composed device, the requested node
 * and the task's comment history, then enables buttons from the task's AllowedTaskFunctions. Most
 * task actions (commit, reject, cancel, send on, add or remove recipients) first ask for a
 * protocol entry in a comment shell and store it on View.Task.ProtocolEntryToAdd. They then pass a
 * one-item task list to the request-device task service, publish TaskSavedEvent and close the
 * shell. The view's Task and ComposedDevice are the shared state, and one cancellation source
 * covers every comment reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Lanvolia.WcfClient.Business.Documents;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Navigation;
using Lanvolia.WcfClient.Common.Events.Tasks;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;
using Lanvolia.WcfClient.Presenter.Properties;
using Microsoft.Practices.Prism.Events;
using Evlevel.Common.Extensions;
using TaskStatus = Lanvolia.WcfClient.Common.Enums.TaskStatus;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
    /// <summary>
    /// Edits a request for a new device: the recipient completes the requested device and commits,
    /// rejects or forwards the request; the sender can cancel it.
    /// </summary>
    public class TaskEditRequestNewDevicePresenter
        : SessionPresenter<ITaskEditRequestNewDeviceView>, ITaskEditRequestNewDevicePresenter
    {
        #region Fields

        private readonly ITaskService _taskService;
        private readonly IRequestDeviceTaskService _requestDeviceTaskService;
        private readonly IComposedDeviceService _composedDeviceService;
        private readonly IQueryDevicesService _queryDevicesService;
        private readonly IManufacturerCatalogService _manufacturerCatalogService;
        private readonly INodeService _nodeService;
        private readonly IPermissionService _permissionService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly DeviceDocumentActions _documentActions;
        /// <summary>
        /// Replaced on each OnViewLoadedAsync and cancelled by CancelPendingRequests. Every async
        /// method here passes its token to its awaits and swallows the resulting
        /// OperationCanceledException. The source stays cancelled until the next load creates a new
        /// one.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// While suspended, UpdateViewButtons returns at once, so calls made during loading cannot
        /// enable buttons from a half-filled task.
        /// </summary>
        private readonly Suspender _loadingSuspender = new Suspender();

        #endregion

        #region ctors

        public TaskEditRequestNewDevicePresenter(IApplicationContextProvider applicationContextProvider,
            IEventAggregator eventAggregator,
            IShowMessage showMessage,
            ITaskService taskService,
            IRequestDeviceTaskService requestDeviceTaskService,
            IComposedDeviceService composedDeviceService,
            IQueryDevicesService queryDevicesService,
            IManufacturerCatalogService manufacturerCatalogService,
            INodeService nodeService,
            IPermissionService permissionService,
            IDocumentUploader documentUploader,
            IDeviceDocumentService deviceDocumentService,
            IDownloadDocument downloadDocument)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
            _taskService = taskService;
            _requestDeviceTaskService = requestDeviceTaskService;
            _composedDeviceService = composedDeviceService;
            _queryDevicesService = queryDevicesService;
            _manufacturerCatalogService = manufacturerCatalogService;
            _nodeService = nodeService;
            _permissionService = permissionService;
            // Document upload, URL, selection and display are delegated to this helper, which is
            // built here rather than injected and shares the global event aggregator.
            _documentActions = new DeviceDocumentActions(documentUploader, deviceDocumentService, downloadDocument, eventAggregator);
        }

        #endregion

        #region ITaskEditRequestNewDevicePresenter Members

        /// <summary>
        /// No copy is kept in the presenter; each read returns whatever device the view currently
        /// holds.
        /// </summary>
        public ComposedDevice Device
        {
            get { return View.ComposedDevice; }
        }

        public async System.Threading.Tasks.Task OnViewLoadedAsync()
        {
            // A fresh source per load means a cancellation from an earlier view lifetime does not
            // stop this load.
            _cancellationTokenSource = new CancellationTokenSource();
            RegisterEvents();
            try
            {
                using (_loadingSuspender.Suspend())
                {
                    // The parameter must be a TaskEditRequestNewDeviceParameter, otherwise the
                    // cast throws. Its task is used only for its Id; the next line replaces it
                    // with the task reloaded from the service.
                    var taskParameter = (TaskEditRequestNewDeviceParameter)Parameter;
                    View.Task = taskParameter.Task;
                    View.Task = (RequestDeviceTask)await _taskService.GetTaskByIdAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                    // If cancellation was requested, loading stops here and the view keeps only
                    // the task.
                    if (_cancellationTokenSource.IsCancellationRequested)
                    {
                        return;
                    }

                    // The edit information is keyed by the task's DeviceId and supplies both the
                    // lookup lists and the device itself.
                    var information = await _queryDevicesService.GetInformationToEditComposedDeviceAsync(View.Task.DeviceId, _cancellationTokenSource.Token);
                    View.SetDeviceClasses(information.DeviceClasses.ToList());
                    View.SetDeviceTypes(information.DeviceTypes.ToList());
                    View.SetManufacturers(information.Manufacturers.ToList());
                    // The loaded device goes into the view through the setter that skips the
                    // duplicate-identity check.
                    View.SetComposedDeviceWithoutCheckingForDuplicateDeviceIdentity(information.ComposedDevice);
                    View.RequestedNode = await _nodeService.LoadNodeByIdAsync(View.Task.RequestedNodeId, _cancellationTokenSource.Token);
                    // This needs RequestedNode from the line above. Without a node, or without
                    // UpdateDeviceProperties on it, the OEM-specific fields stay locked.
                    View.EnableOemSpecificFieldsEditing(UserHasUpdateDevicePropertiesPermission());

                    await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);

                    // When the session is a login-as session, the task's read state is left
                    // untouched. Otherwise marking it read runs without being awaited, so loading
                    // does not wait for it.
                    if (!_applicationContextProvider.User.IsLoginAs)
                    {
                        MarkTaskAsReadAsync(_cancellationTokenSource.Token).FireAndForget();
                    }
                }

                // These steps run after the suspender is released, because UpdateViewButtons would
                // otherwise return early.
                View.SetStatusBarValues();
                // Values set during loading must not count as user edits. After this reset,
                // SaveDevice returns true without saving until the user changes something.
                View.ResetDataChanged();
                UpdateViewButtons();
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Saves pending device edits first. If the save fails or the protocol dialog is not
        /// answered with Yes, nothing is committed and the shell stays open. Exceptions from the
        /// commit call are not caught here.
        /// </summary>
        public void CommitTask()
        {
            if (!SaveDevice() || !GetProtocolEntryForTaskAction(TaskAction.Commit))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => _requestDeviceTaskService.CommitMultipleRequestDeviceTasks(new List<RequestDeviceTask> { View.Task }));

            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        /// <summary>
        /// The first attempt passes false. If the service reports that the device is still in use,
        /// the user is asked whether to reject anyway and the call is repeated with true. A second
        /// in-use failure shows a message and keeps the shell open. Rejecting does not save pending
        /// device edits.
        /// </summary>
        public void RejectTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Reject))
            {
                return;
            }

            try
            {
                View.DoActionWithWaitCursor(() => _requestDeviceTaskService.RejectMultipleRequestDeviceTasks(new List<Task> { View.Task }, false));
            }
            catch (DeviceIsStillInUseException)
            {
                if (!View.RejectTaskAlthoughDeviceIsAlreadyInUse())
                {
                    return;
                }

                try
                {
                    View.DoActionWithWaitCursor(() => _requestDeviceTaskService.RejectMultipleRequestDeviceTasks(new List<Task> { View.Task }, true));
                }
                catch (DeviceIsStillInUseException)
                {
                    View.ShowTaskCannotBeRejectedMessage();
                    return;
                }
            }

            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        /// <summary>
        /// Follows the same two-step pattern as RejectTask: try with false, and on
        /// DeviceIsStillInUseException confirm with the user and retry with true. A second failure
        /// shows a message and keeps the shell open.
        /// </summary>
        public void CancelTask()
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.Cancel))
            {
                return;
            }

            try
            {
                View.DoActionWithWaitCursor(() => _requestDeviceTaskService.CancelMultipleRequestDeviceTasks(new List<Task> { View.Task }, false));
            }
            catch (DeviceIsStillInUseException)
            {
                if (!View.CancelTaskAlthoughDeviceIsAlreadyInUse())
                {
                    return;
                }

                try
                {
                    View.DoActionWithWaitCursor(() => _requestDeviceTaskService.CancelMultipleRequestDeviceTasks(new List<Task> { View.Task }, true));
                }
                catch (DeviceIsStillInUseException)
                {
                    View.ShowTaskCannotBeCanceledMessage();
                    return;
                }
            }

            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        /// <summary>
        /// Returns true when nothing changed, so callers go ahead. Returns false when mandatory
        /// fields or device uniqueness fail, or when the service rejects a duplicate manufacturer
        /// and article number. On success the view holds the device returned by the service.
        /// </summary>
        public bool SaveDevice(bool checkIfTaskShouldBeSentBackToSender = false)
        {
            if (!View.DataChanged)
            {
                return true;
            }

            if (!View.CheckMandatoryFieldsAndUniqueDevice())
            {
                return false;
            }

            try
            {
                var device = View.ComposedDevice;
                // The view's document links are copied onto the device so they are saved with it.
                device.DocumentLinks = View.DocumentLinks.ToList();
                View.ComposedDevice = _composedDeviceService.SaveComposedDevice(device, true, false);
            }
            catch (DeviceHasNoUniqueManufacturerAndArticleNumberException)
            {
                View.ShowDeviceHasNoUniqueManufacturerAndArticleNumberException();
                return false;
            }

            View.ResetDataChanged();
            SendTaskSavedEvent();

            // With the flag set, a waiting task that may be sent on goes to SendTaskToRecipient.
            // Its own SaveDevice call then returns true at once because DataChanged was just
            // reset. It then asks for a protocol entry and closes the shell.
            if (checkIfTaskShouldBeSentBackToSender && View.Task.TaskStatus == TaskStatus.Waiting
                && View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsSendingToRecipientAllowed))
            {
                SendTaskToRecipient();
            }

            return true;
        }

        public void Close()
        {
            View.CloseShell(false);
        }

        public void TriggerRefreshTaskViewEvent()
        {
            // Published on the session aggregator with RequestDeviceTask as the payload type.
            SessionEventAggregator.GetEvent<RequestReloadTaskViewEvent>().Publish(typeof(RequestDeviceTask));
        }

        /// <summary>
        /// The handler is subscribed only for the time the user-selection shell is open. Selected
        /// users are handled only if UsersSelectedEvent is published before Publish returns.
        /// Comments and buttons are refreshed afterwards in either case.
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

        public void ShowNodeDetails(int nodeId)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.NodeDetail,
                Parameter = new NodeDetailParameter { CallingForm = View.ParentFormOrSelf, NodeId = nodeId, EditMode = false }
            });
        }

        public void AddNewDocumentFile()
        {
            // A null result from the upload becomes an empty list, so AddDocuments adds nothing.
            var document = _documentActions.UploadNewDocument(View.SelectDocumentFile, View.ShowFileToBigErrorMessage, View.ComposedDevice.ManufacturerId);
            AddDocuments(document == null ? new List<DeviceDocument>() : new List<DeviceDocument> { document });
        }

        public void AddNewDocumentUrl()
        {
            var document = _documentActions.AddDocumentUrl(View.ParentFormOrSelf, View.CurrentSessionId, View.ComposedDevice.ManufacturerId);
            AddDocuments(document == null ? new List<DeviceDocument>() : new List<DeviceDocument> { document });
        }

        public void ShowDocument(DeviceDocument document)
        {
            // The callback runs only when the helper reports a download problem, and shows the
            // view's download error text.
            _documentActions.ShowDocument(document, () => ShowMessageShell(View.ParentFormOrSelf, View.GetDownloadErrorMessage()));
        }

        public void ShowDetailViewForDocument(DeviceDocument document)
        {
            // The detail view is editable only when the task allows updating data.
            _documentActions.ShowDetails(document, View.ParentFormOrSelf, View.CurrentSessionId, View.Task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsUpdatingDataAllowed));
        }

        public void RemoveSelectedDocument()
        {
            var link = View.SelectedDocumentDocumentLink;
            // Removes nothing without a selected link or when the user does not confirm.
            if (link == null || !View.AskIfDocumentShouldReallyBeDeleted())
            {
                return;
            }

            View.RemoveDocumentAndLink(link);
            UpdateViewButtons();
        }

        public void AddExistingDocument()
        {
            // The ids of documents already linked are passed along. AddDocuments also drops
            // duplicates from the result.
            var documents = _documentActions.SelectExistingDocuments(View.ParentFormOrSelf, View.CurrentSessionId, SessionEventAggregator,
                View.ComposedDevice.ManufacturerId, View.DocumentLinks.Select(l => l.DeviceDocumentId));
            AddDocuments(documents);
        }

        public void ShowContactPersons(int nodeId)
        {
            // Loaded synchronously. A missing node or one without an Id ends the method silently.
            Node node = _nodeService.LoadNodeById(nodeId);
            if (node == null || !node.Id.HasValue)
            {
                return;
            }

            List<User> users = _permissionService.GetNodeManager(node.Id.Value);
            // A null or empty manager list shows a message box instead of opening the
            // contact-person shell.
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

        public bool UserHasReadDevicePropertiesPermission()
        {
            // Returns false when no requested node is loaded.
            return View.RequestedNode != null && View.RequestedNode.HasPermission(NodePermissionFunction.ReadDeviceProperties);
        }

        public void ShowDeviceDetails()
        {
            if (View.ComposedDevice == null || !View.ComposedDevice.Id.HasValue)
            {
                return;
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DeviceDetailShell,
                Parameter = new DeviceDetailParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    DeviceIdToLoad = View.ComposedDevice.Id.Value,
                    ReadOnly = true
                }
            });
        }

        /// <summary>
        /// Each button follows one allowed task function. Deleting a document also needs a selected
        /// link. Save-and-close is enabled when either data or comments may be updated. History
        /// needs a device that has an Id. The read/unread button is always enabled.
        /// </summary>
        public void UpdateViewButtons()
        {
            if (_loadingSuspender.IsSuspended || View.Task == null)
            {
                return;
            }

            var functions = View.Task.AllowedTaskFunctions;
            var canEdit = functions.Contains(AllowedTaskFunction.IsUpdatingDataAllowed);
            View.EnableCommitButton(functions.Contains(AllowedTaskFunction.IsCommittingAllowed));
            View.EnableCancelButton(functions.Contains(AllowedTaskFunction.IsCancelingAllowed));
            View.EnableRejectButton(functions.Contains(AllowedTaskFunction.IsRejectingAllowed));
            View.EnableAddCommentButton(functions.Contains(AllowedTaskFunction.IsUpdatingCommentAllowed));
            View.EnableEditData(canEdit);
            View.EnableDocumentButtons(canEdit);
            View.EnableDeleteDocumentButton(canEdit && View.SelectedDocumentDocumentLink != null);
            View.EnableSaveAndCloseButton(canEdit || functions.Contains(AllowedTaskFunction.IsUpdatingCommentAllowed));
            View.EnableSendToSenderButton(functions.Contains(AllowedTaskFunction.IsSendingToSenderAllowed));
            View.EnableSendToRecipientButton(functions.Contains(AllowedTaskFunction.IsSendingToRecipientAllowed));
            View.EnableAddRecipientToTaskButton(functions.Contains(AllowedTaskFunction.IsAddingRecipientsAllowed));
            View.EnableDeleteRecipientToTaskButton(SelectedTaskRecipientCanBeDeleted());
            View.EnableInquiryTaskButton(functions.Contains(AllowedTaskFunction.IsAddingInquiryTaskAllowed));
            View.EnableReadUnreadTaskButton(true);
            View.EnableHistoryButton(View.ComposedDevice != null && View.ComposedDevice.Id.HasValue);
        }

        public void TransferDataFromCatalogArticle(int catalogArticleId)
        {
            // The service returns an updated device built from the current one and the catalog
            // article, and it replaces the view's device.
            View.ComposedDevice = _manufacturerCatalogService.GetUpdatedComposedDeviceByCatalogArticle(View.ComposedDevice, catalogArticleId);
            UpdateViewButtons();
        }

        /// <summary>
        /// Unlike GetProtocolEntryForTaskAction, this dialog counts as accepted on Ok. An empty
        /// comment is never saved.
        /// </summary>
        public async System.Threading.Tasks.Task AddTaskProtocol()
        {
            try
            {
                var parameter = new TaskBaseCommentParameter { CallingForm = View.ParentFormOrSelf };
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.TaskBaseComment,
                    Parameter = parameter
                });

                // The result is read as soon as Publish returns, so the comment shell must have
                // been handled by then.
                if (parameter.Result != ResultParameter.ResultEnum.Ok || string.IsNullOrEmpty(parameter.Comment))
                {
                    return;
                }

                View.Task.ProtocolEntryToAdd = parameter.Comment;
                // The comment travels to the service in ProtocolEntryToAdd, and the history is
                // then reloaded from the server rather than appended locally.
                _taskService.AddTaskComment(View.Task);
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                SendTaskSavedEvent();
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Pending device edits are saved, a protocol entry is required, and only then is the task
        /// returned to the sender and the shell closed.
        /// </summary>
        public void SendTaskToSender()
        {
            if (!SaveDevice() || !GetProtocolEntryForTaskAction(TaskAction.ReturnToSender))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => _requestDeviceTaskService.SendMultipleRequestDeviceTasksToSender(new List<Task> { View.Task }));
            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        /// <summary>
        /// Same sequence as SendTaskToSender, with the recipient-side service call and protocol
        /// action.
        /// </summary>
        public void SendTaskToRecipient()
        {
            if (!SaveDevice() || !GetProtocolEntryForTaskAction(TaskAction.ReturnToRecipient))
            {
                return;
            }

            View.DoActionWithWaitCursor(() => _requestDeviceTaskService.SendMultipleRequestDeviceTasksToRecipient(new List<Task> { View.Task }));
            SendTaskSavedEvent();
            View.CloseShell(true);
        }

        public async void DeleteRecipientFromTask()
        {
            try
            {
                // Stops without a selected recipient that has a user Id, when the user does not
                // confirm the deletion, or when no protocol entry is given.
                if (View.SelectedRecipient == null || View.SelectedRecipient.User.Id == null
                    || !ShowConfirmDeletion(View.ParentFormOrSelf, View.SelectedRecipient.User.UserName)
                    || !GetProtocolEntryForTaskAction(TaskAction.RemoveRecipient))
                {
                    return;
                }

                // The id is captured before the recipient is removed from the task and the view's
                // selection below.
                var selectedRecipientId = View.SelectedRecipient.User.Id.Value;
                View.DoActionWithWaitCursor(() => _requestDeviceTaskService.RemoveRecipientsMultipleRequestDeviceTasks(new List<Task> { View.Task }, new List<int> { selectedRecipientId }));

                // The local recipient list and the view are updated directly, not reloaded.
                View.Task.Recipients.Remove(View.SelectedRecipient);
                View.RemoveSelectedRecipient();
                await LoadTaskCommentsAsync(View.Task.Id.Value, _cancellationTokenSource.Token);
                SendTaskSavedEvent();

                if (selectedRecipientId == _applicationContextProvider.User.Id)
                {
                    // the user removed himself: he may no longer edit the task
                    View.CloseShell(true);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// The server call runs synchronously before the local flag changes. The change is then
        /// published so other views can refresh.
        /// </summary>
        public void ToggleTaskReadState(bool markAsUnread)
        {
            if (markAsUnread)
            {
                _taskService.MarkTaskAsUnread(View.Task.Id.Value);
            }
            else
            {
                _taskService.MarkTaskAsRead(View.Task.Id.Value);
            }

            View.Task.IsUnread = markAsUnread;
            SendTaskSavedEvent();
        }

        public void CreateInquiryTask()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.TaskInquiryTask,
                Parameter = new TaskInquiryTaskParameter { CallingForm = View.ParentFormOrSelf, InquiredTask = View.Task }
            });
        }

        public void CancelPendingRequests()
        {
            // Only signals the source; it is not replaced here.
            _cancellationTokenSource.Cancel();
        }

        public void ShowAccompanyingInquiryTasks()
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.ShowAccompanyingInquiryTasks,
                Parameter = new ShowAccompanyingInquiryTasksParameter { CallingForm = View.ParentFormOrSelf, InquiredTask = View.Task }
            });
        }

        public void ShowDeviceHistoryShell()
        {
            if (View.ComposedDevice == null || !View.ComposedDevice.Id.HasValue)
            {
                return;
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DeviceOrUniversalApprovalHistoryShell,
                Parameter = new DeviceOrUniversalApprovalHistoryParameter { CallingForm = View.ParentFormOrSelf, DeviceId = View.ComposedDevice.Id, IsUniversalApproval = false }
            });
        }

        /// <summary>
        /// The InquiryTaskSavedEvent subscription is dropped before the base cleanup.
        /// </summary>
        public override void OnViewCleanup()
        {
            UnregisterEvents();
            base.OnViewCleanup();
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Subscribes on the global aggregator, not the session one, so inquiry tasks saved
        /// anywhere reach InquiryTaskSaved.
        /// </summary>
        private void RegisterEvents()
        {
            _eventAggregator.GetEvent<InquiryTaskSavedEvent>().Subscribe(InquiryTaskSaved);
        }

        private void UnregisterEvents()
        {
            _eventAggregator.GetEvent<InquiryTaskSavedEvent>().Unsubscribe(InquiryTaskSaved);
        }

        /// <summary>
        /// The comment history is reloaded only when the saved inquiry refers to this task's id.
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

        private bool UserHasUpdateDevicePropertiesPermission()
        {
            return View.RequestedNode != null && View.RequestedNode.HasPermission(NodePermissionFunction.UpdateDeviceProperties);
        }

        private async System.Threading.Tasks.Task MarkTaskAsReadAsync(CancellationToken cancellationToken)
        {
            // The local flag changes and the event is published only after the server call
            // completes without cancellation.
            await _taskService.MarkTaskAsReadAsync(View.Task.Id.Value, cancellationToken).WithCancellation(cancellationToken);
            View.Task.IsUnread = false;
            SendTaskSavedEvent();
        }

        private bool SelectedTaskRecipientCanBeDeleted()
        {
            // Finds the current user's own recipient entry, or null if that user is not a
            // recipient, and leaves the decision to PermissionHelper.
            var taskRecipient = View.Task.Recipients.FirstOrDefault(r => r.User.Id == _applicationContextProvider.User.Id);
            return PermissionHelper.Tasks.HasPermissionForTaskRecipients.Remove(View.Task, View.SelectedRecipient, View.RecipientsCount, taskRecipient);
        }

        private void SendTaskSavedEvent()
        {
            _eventAggregator.GetEvent<TaskSavedEvent>().Publish(View.Task);
        }

        /// <summary>
        /// The dialog offers no Cancel button. Only a Yes result counts. The returned comment, even
        /// an empty one, is stored on the task for the next service call.
        /// </summary>
        private bool GetProtocolEntryForTaskAction(TaskAction taskAction)
        {
            var parameter = new TaskProtocolParameter
            {
                CallingForm = View.ParentFormOrSelf,
                TaskAction = taskAction,
                NotAllowedResultButtons = new List<ResultParameter.ResultEnum> { ResultParameter.ResultEnum.Cancel }
            };
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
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

        private SelectUserParameter CreateSelectUserParameter()
        {
            // Multiple users can be picked, and the task's current recipients are passed in as
            // already selected.
            return new SelectUserParameter
            {
                CallingForm = View.ParentFormOrSelf,
                GridSelectionMode = GridSelectionMode.MultiSelectionMode,
                UsersWhichAreAlreadySelected = View.Task.Recipients.Select(r => r.User).ToList()
            };
        }

        /// <summary>
        /// A null result becomes an empty list. The task and the view share that same list
        /// instance.
        /// </summary>
        private async System.Threading.Tasks.Task LoadTaskCommentsAsync(int taskId, CancellationToken cancellationToken)
        {
            var protocolEntries = await _taskService.GetProtocolEntriesForTaskAsync(taskId, cancellationToken).WithCancellation(cancellationToken);
            View.Task.TaskComments = protocolEntries.EmptyListIfNull().ToList();
            View.CommentHistory = View.Task.TaskComments;
        }

        private void UsersSelectedForAddRecipientToTask(List<User> users)
        {
            if (!GetProtocolEntryForTaskAction(TaskAction.AddRecipients))
            {
                return;
            }

            // Only users that have an Id are sent to the service. Each selected user is then added
            // locally as a non-default recipient, both to the task and to the view.
            View.DoActionWithWaitCursor(() => _requestDeviceTaskService.AddRecipientsMultilpleRequestDeviceTasks(new List<Task> { View.Task }, users.Where(u => u.Id.HasValue).Select(u => u.Id.Value).ToList()));

            foreach (var user in users)
            {
                var newRecipient = new TaskRecipient { IsDefault = false, User = user };
                View.Task.Recipients.Add(newRecipient);
                View.AddNewRecipient(newRecipient);
            }

            SendTaskSavedEvent();
        }

        /// <summary>
        /// Drops documents without an Id and those already linked. For example, with link ids {5}
        /// and input ids {5, 7, null}, only 7 is added.
        /// </summary>
        private void AddDocuments(IList<DeviceDocument> documents)
        {
            var newDocuments = documents.Where(d => d.Id != null && View.DocumentLinks.All(l => l.DeviceDocumentId != d.Id.Value)).ToList();
            foreach (var document in newDocuments)
            {
                View.AddDocument(document);
            }

            if (newDocuments.Any())
            {
                // New links get the device's Id, or 0 while the device has no Id yet. Buttons are
                // refreshed only when something was added.
                View.AddDocumentLinks(newDocuments.Select(d => new DeviceDocumentLink { DeviceDocumentId = d.Id.Value, DeviceId = View.ComposedDevice.Id ?? 0 }).ToList());
                UpdateViewButtons();
            }
        }

        #endregion
    }
}
