/*
 * Drives a session-scoped task inbox view: it fetches tasks through a caller-supplied provider,
 * splits them into one list per task type, and either replaces the view's grids or merges the new
 * result into them by task Id. Bulk actions (commit, reject, cancel, send back, forward, add or
 * remove recipients) follow a fixed path: most first open a modal comment dialog, then the
 * selection is cut into packages of 25, and each package is sent to the service for the first
 * task's type. Up to 25 tasks run inline, while more are handed as an action list to a progress
 * shell. Dialogs are opened by publishing CreateShellEvent, and several flows subscribe to a
 * selection event just before that publish and unsubscribe right after it. This only works if the
 * shell raises its result before Publish returns. Event subscriptions are made in OnViewLoaded and
 * released in OnViewCleanup, and _lastTaskFilterRequestProvider is reused by every later refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Jobs;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Events.Tasks;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;
using Lanvolia.WcfClient.Presenter.Tasks.Infrastructure;
using Evlevel.Common.Extensions;
using Task = Lanvolia.WcfClient.Common.Entities.Tasks.Task;
using TaskStatus = Lanvolia.WcfClient.Common.Enums.TaskStatus;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
    public partial class TaskPresenter : SessionPresenter<ITaskView>, ITaskPresenter
    {
        /// <summary>
        /// Application-wide aggregator, used to open shells through CreateShellEvent and to hear
        /// TaskSavedEvent; session-scoped events go through SessionEventAggregator instead.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        private readonly IInquiryTaskService _inquiryTaskService;
        private readonly ITaskService _taskService;
        private readonly IQsTaskService _qsTaskService;
        private readonly IQueryDevicesService _queryDevicesService;
        private readonly IDeviceTaskService _deviceTaskService;
        private readonly IDragDrop _dragDrop;
        private readonly IMflTaskService _mflTaskService;
        private readonly IPartsListNotificationTaskService _partsListNotificationTaskService;
        private readonly IProjectTaskService _projectTaskService;
        private readonly IRequestDeviceTaskService _requestDeviceTaskService;
        private readonly IRequestManufacturerTaskService _requestManufacturerTaskService;
        private readonly IRequestNodePermissionTaskService _requestNodePermissionTaskService;
        private readonly ITokenTaskService _tokenTaskService;
        private readonly IManufacturerService _manufacturerService;
        private readonly INodeService _nodeService;
        private readonly IApplicationContextProvider _applicationContextProvider;
        /// <summary>
        /// Provider from the most recent RefreshTasks call. Every follow-up refresh after an action
        /// reuses it, so it stays null until the view has loaded tasks at least once.
        /// </summary>
        private ITaskProvider _lastTaskFilterRequestProvider;
        /// <summary>
        /// Node whose tasks the structure-node filter targets. It is seeded from the user's OEM
        /// node in OnViewLoaded and replaced by StructureNodeSelected. CreateNodeTaskFilterRequest,
        /// CreateSelectNodeParameter and UpdateViewButtons all read it.
        /// </summary>
        private Node _currentSelectedNode;

        /// <summary>
        /// Only stores the injected services; the application context and message service also go
        /// to the base presenter. No view access happens here, because the view is used only from
        /// OnViewLoaded onward.
        /// </summary>
        public TaskPresenter(IApplicationContextProvider applicationContextProvider, IDeviceTaskService deviceTaskService,
                             IDragDrop dragDrop, IEventAggregator eventAggregator, IInquiryTaskService inquiryTaskService, 
                             IManufacturerService manufacturerService, IMflTaskService mflTaskService,
                             IProjectTaskService projectTaskService, IQsTaskService qsTaskService,
                             IQueryDevicesService queryDevicesService, IRequestDeviceTaskService requestDeviceTaskService,
                             IRequestManufacturerTaskService requestManufacturerTaskService,
                             IRequestNodePermissionTaskService requestNodePermissionTaskService,
                             IShowMessage showMessage, ITaskService taskService, INodeService nodeService,
                             ITokenTaskService tokenTaskService, IPartsListNotificationTaskService partsListNotificationTaskService)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _taskService = taskService;
            _qsTaskService = qsTaskService;
            _queryDevicesService = queryDevicesService;
            _deviceTaskService = deviceTaskService;
            _dragDrop = dragDrop;
            _mflTaskService = mflTaskService;
            _projectTaskService = projectTaskService;
            _requestDeviceTaskService = requestDeviceTaskService;
            _requestManufacturerTaskService = requestManufacturerTaskService;
            _requestNodePermissionTaskService = requestNodePermissionTaskService;
            _tokenTaskService = tokenTaskService;
            _nodeService = nodeService;
            _partsListNotificationTaskService = partsListNotificationTaskService;
            _manufacturerService = manufacturerService;
            _eventAggregator = eventAggregator;
            _inquiryTaskService = inquiryTaskService;
        }

        /// <summary>
        /// With isFullRefresh the view lists are replaced outright. Otherwise they are merged by Id
        /// in three passes: add fetched tasks the view lacks, drop view tasks the fetch lacks, then
        /// map fetched values onto the remaining view objects. For example, if the view holds Ids
        /// {1,2,3} and the fetch returns {2,3,4}, task 4 is added, task 1 is removed, and tasks 2,
        /// 3 and 4 are refreshed from the fetch.
        /// </summary>
        public void RefreshTasks(ITaskProvider taskprovider, bool isFullRefresh)
        {
            List<QSCheckTask> qsTasks = new List<QSCheckTask>();
            List<AddDeviceToMflTask> mflApprovalTasks = new List<AddDeviceToMflTask>();
            List<DeviceTask> deviceTasks = new List<DeviceTask>();
            List<RelatedInquiryTask> inquiryTasks = new List<RelatedInquiryTask>();
            List<RequestDeviceTask> newDeviceTasks = new List<RequestDeviceTask>();
            List<RequestManufacturerTask> newManufacturerTasks = new List<RequestManufacturerTask>();
            List<RequestNodePermissionTask> permissionTasks = new List<RequestNodePermissionTask>();
            List<AddDeviceToProjectTask> projectApprovalTasks = new List<AddDeviceToProjectTask>();
            List<TokenTask> tokenTasks = new List<TokenTask>();
            List<PartsListNotificationTask> partsListNotificationTasks = new List<PartsListNotificationTask>();

            var tasks = new List<Task>();
            // Stored before the fetch, so later refreshes after actions reuse this same filter
            // even if the fetch below throws.
            _lastTaskFilterRequestProvider = taskprovider;

            // The lambda replaces the empty list with the provider's result while the view shows a
            // wait cursor. The provider chooses the filter; this presenter only passes it the task
            // service.
            View.DoActionWithWaitCursor(() => tasks = taskprovider.GetTasks(_taskService));

            // OfType copies references, not objects, so each typed list holds the same instances
            // as the full list. A task in AllTasks and in its typed grid is therefore one object.
            deviceTasks.AddRange(tasks.OfType<DeviceTask>());
            inquiryTasks.AddRange(tasks.OfType<RelatedInquiryTask>());
            qsTasks.AddRange(tasks.OfType<QSCheckTask>());
            mflApprovalTasks.AddRange(tasks.OfType<AddDeviceToMflTask>());
            projectApprovalTasks.AddRange(tasks.OfType<AddDeviceToProjectTask>());
            newDeviceTasks.AddRange(tasks.OfType<RequestDeviceTask>());
            newManufacturerTasks.AddRange(tasks.OfType<RequestManufacturerTask>());
            permissionTasks.AddRange(tasks.OfType<RequestNodePermissionTask>());
            tokenTasks.AddRange(tasks.OfType<TokenTask>());
            partsListNotificationTasks.AddRange(tasks.OfType<PartsListNotificationTask>());

            // A full refresh hands freshly built lists to the view, which drops any objects the
            // grids held before.
            if (isFullRefresh)
            {
                View.AllTasks = tasks;
                View.DeviceTasks = deviceTasks;
                View.InquiryTasks = inquiryTasks;
                View.MflApprovalTasks = mflApprovalTasks;
                View.QsTasks = qsTasks;
                View.ProjectApprovalTasks = projectApprovalTasks;
                View.NewDeviceTasks = newDeviceTasks;
                View.NewManufacturerTasks = newManufacturerTasks;
                View.PermissionTasks = permissionTasks;
                View.TokenTasks = tokenTasks;
                View.PartsListNotificationTasks = partsListNotificationTasks;
                // The grid cursor goes back to the first row only on a full refresh; a merge keeps
                // the user's position.
                View.SetGridsCursorPositionToStart();
            }
            else
            {
                //add new tasks
                var newTasks = tasks.Where(t => !View.AllTasks.Select(t2 => t2.Id).Contains(t.Id.Value));
                // A fetched task counts as new when its Id is absent from the view's list. Fetched
                // tasks are expected to carry an Id, since Id.Value is read here.
                View.AllTasks.AddRange(newTasks);

                // The same add-if-absent rule is applied to each typed list against its own view
                // counterpart, so each grid is merged on its own.
                var newDeviceTasks2 = deviceTasks.Where(t => !View.DeviceTasks.Select(t2 => t2.Id).Contains(t.Id.Value));
                View.DeviceTasks.AddRange(newDeviceTasks2);

                var newInquiryTasks = inquiryTasks.Where(t => !View.InquiryTasks.Select(t2 => t2.Id).Contains(t.Id.Value));
                View.InquiryTasks.AddRange(newInquiryTasks);

                var newMflApprovalTasks = mflApprovalTasks.Where(t => !View.MflApprovalTasks.Select(t2 => t2.Id).Contains(t.Id.Value));
                View.MflApprovalTasks.AddRange(newMflApprovalTasks);

                var newQsTask = qsTasks.Where(t => !View.QsTasks.Select(t2 => t2.Id).Contains(t.Id.Value));
                View.QsTasks.AddRange(newQsTask);

                var newProjectApprovalTasks = projectApprovalTasks.Where(t => !View.ProjectApprovalTasks.Select(t2 => t2.Id).Contains(t.Id.Value));
                View.ProjectApprovalTasks.AddRange(newProjectApprovalTasks);

                var newRequestDeviceTasks = newDeviceTasks.Where(t => !View.NewDeviceTasks.Select(t2 => t2.Id).Contains(t.Id.Value));
                View.NewDeviceTasks.AddRange(newRequestDeviceTasks);

                var newRequestManufacturerTasks = newManufacturerTasks.Where(t => !View.NewManufacturerTasks.Select(t2 => t2.Id).Contains(t.Id.Value));
                View.NewManufacturerTasks.AddRange(newRequestManufacturerTasks);

                var newRequestNodePermissionTasks = permissionTasks.Where(t => !View.PermissionTasks.Select(t2 => t2.Id).Contains(t.Id.Value));
                View.PermissionTasks.AddRange(newRequestNodePermissionTasks);

                var newTokenTasks = tokenTasks.Where(t => !View.TokenTasks.Select(t2 => t2.Id).Contains(t.Id.Value));
                View.TokenTasks.AddRange(newTokenTasks);

                var newPartsListNotificationTasks = partsListNotificationTasks.Where(t => !View.PartsListNotificationTasks.Select(t2 => t2.Id).Contains(t.Id.Value));
                View.PartsListNotificationTasks.AddRange(newPartsListNotificationTasks);


                //delete removed tasks
                var removedTasks = View.AllTasks.Where(t => !tasks.Select(t2 => t2.Id).Contains(t.Id.Value)).ToList();
                // The removed tasks are first collected with ToList, so the view list is not
                // changed while the Where over it is still being enumerated.
                removedTasks.ForEach(t => View.AllTasks.Remove(t));

                // Each typed grid loses the tasks that are missing from that type's fetched list.
                var removedDeviceTasks = View.DeviceTasks.Where(t => !deviceTasks.Select(t2 => t2.Id).Contains(t.Id.Value)).ToList();
                removedDeviceTasks.ForEach(t => View.DeviceTasks.Remove(t));

                var removedInquiryTasks = View.InquiryTasks.Where(t => !inquiryTasks.Select(t2 => t2.Id).Contains(t.Id.Value)).ToList();
                removedInquiryTasks.ForEach(t => View.InquiryTasks.Remove(t));

                var removedMflApprovalTasks = View.MflApprovalTasks.Where(t => !mflApprovalTasks.Select(t2 => t2.Id).Contains(t.Id.Value)).ToList();
                removedMflApprovalTasks.ForEach(t => View.MflApprovalTasks.Remove(t));

                var removedPartsListNotificationTasks = View.PartsListNotificationTasks.Where(t => !partsListNotificationTasks.Select(t2 => t2.Id).Contains(t.Id.Value)).ToList();
                removedPartsListNotificationTasks.ForEach(t => View.PartsListNotificationTasks.Remove(t));

                var removedQsTasks = View.QsTasks.Where(t => !qsTasks.Select(t2 => t2.Id).Contains(t.Id.Value)).ToList();
                removedQsTasks.ForEach(t => View.QsTasks.Remove(t));

                var removedProjectApprovalTasks = View.ProjectApprovalTasks.Where(t => !projectApprovalTasks.Select(t2 => t2.Id).Contains(t.Id.Value)).ToList();
                removedProjectApprovalTasks.ForEach(t => View.ProjectApprovalTasks.Remove(t));

                var removedRequestDeviceTasks = View.NewDeviceTasks.Where(t => !newDeviceTasks.Select(t2 => t2.Id).Contains(t.Id.Value)).ToList();
                removedRequestDeviceTasks.ForEach(t => View.NewDeviceTasks.Remove(t));

                var removedNewManufacturerTasks = View.NewManufacturerTasks.Where(t => !newManufacturerTasks.Select(t2 => t2.Id).Contains(t.Id.Value)).ToList();
                removedNewManufacturerTasks.ForEach(t => View.NewManufacturerTasks.Remove(t));

                var removedPermissionTasks = View.PermissionTasks.Where(t => !permissionTasks.Select(t2 => t2.Id).Contains(t.Id.Value)).ToList();
                removedPermissionTasks.ForEach(t => View.PermissionTasks.Remove(t));

                var removedTokenTasks = View.TokenTasks.Where(t => !tokenTasks.Select(t2 => t2.Id).Contains(t.Id.Value)).ToList();
                removedTokenTasks.ForEach(t => View.TokenTasks.Remove(t));          
            
                
                //update existing tasks
                View.AllTasks.ForEach(target => Mapper.Map(tasks.First(t2 => target.Id == t2.Id), target));                

                // First throws when no fetched task matches, so these updates must come after the
                // removal pass. Once it has run, every view task left has an Id that is also in
                // the matching fetched list. Mapper.Map copies the fetched values into the
                // existing view object, which keeps the grid's row instances in place.
                View.DeviceTasks.ForEach(target => Mapper.Map(deviceTasks.First(t2 => target.Id == t2.Id), target));

                View.InquiryTasks.ForEach(target => Mapper.Map(inquiryTasks.First(t2 => target.Id == t2.Id), target));

                View.MflApprovalTasks.ForEach(target => Mapper.Map(mflApprovalTasks.First(t2 => target.Id == t2.Id), target));

                View.PartsListNotificationTasks.ForEach(target => Mapper.Map(partsListNotificationTasks.First(t2 => target.Id == t2.Id), target));

                View.QsTasks.ForEach(target => Mapper.Map(qsTasks.First(t2 => target.Id == t2.Id), target));

                View.ProjectApprovalTasks.ForEach(target => Mapper.Map(projectApprovalTasks.First(t2 => target.Id == t2.Id), target));

                View.NewDeviceTasks.ForEach(target => Mapper.Map(newDeviceTasks.First(t2 => target.Id == t2.Id), target));

                View.NewManufacturerTasks.ForEach(target => Mapper.Map(newManufacturerTasks.First(t2 => target.Id == t2.Id), target));

                View.PermissionTasks.ForEach(target => Mapper.Map(permissionTasks.First(t2 => target.Id == t2.Id), target));

                View.TokenTasks.ForEach(target => Mapper.Map(tokenTasks.First(t2 => target.Id == t2.Id), target));
            }

            // Both paths end here: the selection may have changed, so the action buttons are
            // recomputed before the grids redraw.
            UpdateViewButtons();
            View.RefreshGrids();

        }

        /// <summary>
        /// Builds the "my tasks" filter purely from the view's current checkboxes: allowed types,
        /// sender and recipient status, and read state.
        /// </summary>
        public DefaultTaskFilterRequest CreateDefaultTaskFilterRequest()
        {
            var filterArgs = new DefaultTaskFilterRequest
            {
                TaskTypes = View.GetAllowedTaskTypesForMyTasks(),
                SenderTaskStatus = View.GetSenderTaskStatus(),
                RecipientTaskStatus = View.GetRecipientTaskStatus(),
                TaskReadStates = View.GetTaskReadStatesForMyTasks()
            };
            return filterArgs;
        }

        /// <summary>
        /// Builds the structure-node filter. It needs _currentSelectedNode with an Id, because
        /// Id.Value is read directly.
        /// </summary>
        public NodeTaskFilterRequest CreateNodeTaskFilterRequest()
        {
            var filterArgs = new NodeTaskFilterRequest
            {
                TaskTypes = View.GetAllowedTaskTypesForStructureNodeTasks(),
                TaskStatus = View.GetStructureNodeTaskStatus(),
                NodeId = _currentSelectedNode.Id.Value,
                TaskReadStates = View.GetTaskReadStatesForStructureNodeTasks()
            };
            return filterArgs;
        }

        /// <summary>
        /// The handler is attached only while the select-node shell is being published. A node
        /// chosen in that shell reaches StructureNodeSelected only if the shell raises
        /// NodeSelectedEvent before Publish returns.
        /// </summary>
        public void ShowNodeSelection()
        {
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(StructureNodeSelected);
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectNodeShell,
                Parameter = CreateSelectNodeParameter()
            });
            // Detaching right after the publish keeps later NodeSelectedEvents, such as the one
            // raised during forwarding, from changing the filter node.
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(StructureNodeSelected);
        }

        /// <summary>
        /// The "my tasks" ribbon groups are enabled exactly when the open-tasks toggle is off.
        /// </summary>
        public void ShowOpenTasksButtonCheckedChanged(bool isChecked)
        {
            View.EnableMyTasksRibbonGroups(!isChecked);
        }

        /// <summary>
        /// Starts a consolidation job on the server, announces it on the session bus so job-aware
        /// views can react, informs the user, and disables the button so the same job is not
        /// started twice from this view.
        /// </summary>
        public void ConsolidateTasks()
        {
            _taskService.CreateConsolidateApprovalTasksJob();
            PublishJobCreatedEvent();
            ShowMessageShell(View.ParentFormOrSelf,View.GetTaskConsolidationStartedMessage);
            View.DisableConsolidateTasksButton();
        }

        /// <summary>
        /// Opens one edit shell per task in the order given, so selecting three tasks opens three
        /// shells one after another.
        /// </summary>
        public void ShowTaskDetails(IEnumerable<Task> tasks)
        {
            tasks.ForEach(task =>
            {
                // The match is on the runtime type's simple name, not on TaskType. A task whose
                // class name is not listed, including a subclass of a listed class, opens nothing.
                switch (task.GetType().Name)
                {
                    case "AddDeviceToMflTask":
                        ShowEditRequestAddDeviceToMflTaskShell((AddDeviceToMflTask)task);
                        break;
                    case "AddDeviceToProjectTask":
                        ShowEditRequestAddDeviceToProjectTask((AddDeviceToProjectTask)task);
                        break;
                    case "DeviceTask":
                        ShowEditDeviceTaskShell((DeviceTask)task);
                        break;
                    case "RelatedInquiryTask":
                        ShowEditInquiryTaskShell((RelatedInquiryTask)task);
                        break;
                    case "QSCheckTask":
                        ShowEditQsTaskShell((QSCheckTask)task);
                        break;
                    case "RequestDeviceTask":
                        ShowEditRequestNewDeviceTaskShell((RequestDeviceTask)task);
                        break;
                    case "RequestManufacturerTask":
                        ShowEditRequestNewManufacturerTaskShell((RequestManufacturerTask)task);
                        break;
                    case "RequestNodePermissionTask":
                        ShowEditRequestNodePermissionsTaskShell((RequestNodePermissionTask)task);
                        break;
                    case "TokenTask":
                        ShowEditTokenTaskShell((TokenTask)task);
                        break;
                    case "PartsListNotificationTask":
                        ShowEditPartsListNotificationTaskShell((PartsListNotificationTask)task);
                        break;
                }
            });
          
        }

        /// <summary>
        /// Recomputes every action button from the current selection. Each Is...Allowed check
        /// returns false for an empty selection or for mixed task types, so bulk actions can only
        /// apply to one task type at a time.
        /// </summary>
        public void UpdateViewButtons()
        {
            var tasks = View.SelectedTasks;

            View.EnableRejectButton(IsRejectingAllowedForAllSelectedTasks(tasks));
            View.EnableCancelButton(IsCancelingAllowedForAllSelectedTasks(tasks));
            View.EnableAddRecipientToTaskButton(IsAddRecipientToTaskAllowedForAllSelectedTasks(tasks));
            View.EnableDeleteRecipientToTask(IsDeleteRecipientAtTaskAllowedForAllSelectedTasks(tasks));
            View.EnableForwardToNodeButton(IsForwardingToNodeAllowedForAllSelectedTasks(tasks));
            View.EnableCommitButton(IsCommitingAllowedForAllSelectedTasks(tasks));
            View.EnableSendToSenderButton(IsSendingToSenderAllowedForAllSelectedTasks(tasks));
            View.EnableSendToRecipientButton(IsSendingToRecipientAllowedForAllSelectedTasks(tasks));
            View.EnableSwitchReadUnreadStateButtons(tasks.Count > 0);
            // Details open one shell per task, so the button is limited to between 1 and 10
            // selected tasks.
            View.EnableTaskDetailsButton(tasks.Count > 0 && tasks.Count <= 10);

            // Refresh needs read-task permission on the current node. The second flag also
            // requires that the node is not a root or OEM item.
            View.EnableRefreshButtons(_currentSelectedNode.HasPermission(NodePermissionFunction.ReadTask), IsValidNodeTypeSelected(_currentSelectedNode));
        }

        /// <summary>
        /// Commits the selection after the user confirms in the comment dialog; closing or
        /// declining the dialog leaves everything unchanged.
        /// </summary>
        public void CommitSelectedTasks()
        {
            if (!GetAuthorizationAndCommentForTaskAction(TaskAction.Commit))
            {
                return;
            }

            // Cuts the selection into packages of 25. Each action in the list commits one package
            // through the service for the first task's type.
            var actionList = BuildActionListToCommitTasks(View.SelectedTasks);

            try
            {
                // Up to 25 tasks fit into a single package, so the first action covers them all
                // and runs inline. For example, 25 tasks run here, while 26 become two packages
                // (25 and 1) and go to the progress shell.
                if (View.SelectedTasks.Count <= 25)
                {
                    actionList[0]();
                }
                else
                {
                    // The progress shell gets the whole action list plus the package size and
                    // total count, so it can report progress while running the packages.
                    _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId,
                        ShellName = ShellCreatorNames.GenericProgressView,
                        Parameter = new GenericProgressParameter
                        {
                            CallingForm = View.ParentFormOrSelf,
                            PacketSizePerAction = 25,
                            TotalNumberOfItems = View.SelectedTasks.Count,
                            ActionList = actionList,
                            ViewCaption = View.GetCommitTasksFormCaption(),
                            ObjectTypeName = View.GetTasksResourceName()
                        }
                    });
                }

                // Committed tasks are removed from the grids directly instead of being fetched
                // again.
                View.RemoveTasks(View.SelectedTasks);

            }
            catch (NodePermissionDoesNotExistException)
            {
                // If the user lacks permission on a node, an error is shown and the view is
                // re-merged with the last filter so it matches the server again.
                View.ShowErrorCommitPermissionDoesNotExist();
                RefreshTasks(_lastTaskFilterRequestProvider, false);
            }

            // Runs on both the success and the permission-error path.
            View.RefreshGrids();
        }

        /// <summary>
        /// Same confirm, package and threshold flow as committing, using the reject services. It
        /// has no permission-error handling of its own.
        /// </summary>
        public void RejectSelectedTasks()
        {
            if (!GetAuthorizationAndCommentForTaskAction(TaskAction.Reject))
            {
                return;
            }

            var actionList = BuildActionListToRejectTasks(View.SelectedTasks.ToList());

            if (View.SelectedTasks.Count <= 25)
            {
                actionList[0]();
            }
            else
            {
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.GenericProgressView,
                    Parameter = new GenericProgressParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        PacketSizePerAction = 25,
                        TotalNumberOfItems = View.SelectedTasks.Count,
                        ActionList = actionList,
                        ViewCaption = View.GetRejectTasksFormCaption(),
                        ObjectTypeName = View.GetTasksResourceName()
                    }
                });
            }

            // Rejected tasks leave the grids locally, as with commit.
            View.RemoveTasks(View.SelectedTasks.ToList());

            View.RefreshGrids();
        }

        /// <summary>
        /// Cancelling follows the same flow, but ends with a server merge instead of local removal,
        /// so tasks that are still visible after cancelling come back with updated state.
        /// </summary>
        public void CancelSelectedTasks()
        {
            if (!GetAuthorizationAndCommentForTaskAction(TaskAction.Cancel))
            {
                return;
            }

            var actionList = BuildActionListToCancelTasks(View.SelectedTasks.ToList());

            if (View.SelectedTasks.Count <= 25)
            {
                actionList[0]();
            }
            else
            {
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.GenericProgressView,
                    Parameter = new GenericProgressParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        PacketSizePerAction = 25,
                        TotalNumberOfItems = View.SelectedTasks.Count,
                        ActionList = actionList,
                        ViewCaption = View.GetCancelTasksFormCaption(),
                        ObjectTypeName = View.GetTasksResourceName()
                    }
                });
            }

            // The refresh is a merge, not a full refresh, so selection and grid position are kept.
            RefreshTasks(_lastTaskFilterRequestProvider, false);
        }

        /// <summary>
        /// Users chosen in the select-user shell reach UsersSelectedToForwardTo only while this
        /// temporary subscription is active. That handler does the forwarding before Publish
        /// returns, and the merge below then shows the result.
        /// </summary>
        public void AddRecipientsToTask()
        {
            SessionEventAggregator.GetEvent<UsersSelectedEvent>().Subscribe(UsersSelectedToForwardTo);
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectUserShell,
                Parameter = CreateSelectUserParameter()
            });
            SessionEventAggregator.GetEvent<UsersSelectedEvent>().Unsubscribe(UsersSelectedToForwardTo);

            // Merged in after the forward, whether or not any users were chosen.
            RefreshTasks(_lastTaskFilterRequestProvider, false);
        }

        /// <summary>
        /// No comment dialog is shown here. The current user is taken off each selected task's
        /// recipients in packages of 25, and a full refresh follows, because tasks that no longer
        /// involve the user may drop out of the filter.
        /// </summary>
        public void RemoveMeAsRecipientFromTask()
        {
            var actionList = BuildActionListToRemoveMeAsRecipient(View.SelectedTasks.ToList());

            if (View.SelectedTasks.Count <= 25)
            {
                actionList[0]();
            }
            else
            {
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.GenericProgressView,
                    Parameter = new GenericProgressParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        PacketSizePerAction = 25,
                        TotalNumberOfItems = View.SelectedTasks.Count,
                        ActionList = actionList,
                        ViewCaption = View.GetSendTasksToSenderFormCaption(),
                        ObjectTypeName = View.GetTasksResourceName()
                    }
                });
            }

            // A full refresh rebuilds every list and also resets the grid cursor.
            RefreshTasks(_lastTaskFilterRequestProvider, true);
        }

        /// <summary>
        /// The method is async void, so the caller does not wait: the devices load on a worker
        /// thread and the drag starts once they arrive.
        /// </summary>
        public async void StartDragDropAction(List<int> deviceIdsToDrag)
        {
            // The drag is marked as not movable before loading starts.
            _dragDrop.IsAllowedToMove = false;
            var dragDropDevices = await GetDevicesForClipboard(deviceIdsToDrag);
            // With an empty or null Id list, the clipboard object passed here is null.
            _dragDrop.Drag(dragDropDevices, null);
        }

        /// <summary>
        /// Returns the selected tasks to their senders after confirmation. QS check tasks never
        /// reach this point, because the send-to-sender button stays disabled for them.
        /// </summary>
        public void SendSelectedTasksToSender()
        {
            if (!GetAuthorizationAndCommentForTaskAction(TaskAction.ReturnToSender))
            {
                return;
            }

            var actionList = BuildActionListToSendTasksToSender(View.SelectedTasks.ToList());

            if (View.SelectedTasks.Count <= 25)
            {
                actionList[0]();
            }
            else
            {
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.GenericProgressView,
                    Parameter = new GenericProgressParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        PacketSizePerAction = 25,
                        TotalNumberOfItems = View.SelectedTasks.Count,
                        ActionList = actionList,
                        ViewCaption = View.GetSendTasksToSenderFormCaption(),
                        ObjectTypeName = View.GetTasksResourceName()
                    }
                });
            }

            RefreshTasks(_lastTaskFilterRequestProvider, true);
        }

        /// <summary>
        /// Pushes the selected tasks on to their recipients after confirmation, using the same
        /// 25-task packaging and a full refresh.
        /// </summary>
        public void SendSelectedTasksToRecipient()
        {
            if (!GetAuthorizationAndCommentForTaskAction(TaskAction.ReturnToRecipient))
            {
                return;
            }

            var actionList = BuildActionListToSendTasksToRecipient(View.SelectedTasks.ToList());

            if (View.SelectedTasks.Count <= 25)
            {
                actionList[0]();
            }
            else
            {
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.GenericProgressView,
                    Parameter = new GenericProgressParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        PacketSizePerAction = 25,
                        TotalNumberOfItems = View.SelectedTasks.Count,
                        ActionList = actionList,
                        ViewCaption = View.GetSendTasksToRecipientFormCaption(),
                        ObjectTypeName = View.GetTasksResourceName()
                    }
                });
            }

            RefreshTasks(_lastTaskFilterRequestProvider, true);
        }

        /// <summary>
        /// The server is updated first and the local IsUnread flags are set only afterwards, so an
        /// exception from the service leaves the grid unchanged.
        /// </summary>
        public void ToggleTaskReadState(bool markAsUnread)
        {
            if (markAsUnread)
            {
                // The service gets plain Ids, so every selected task must carry one.
                _taskService.MarkTasksAsUnread(View.SelectedTasks.Select(t => t.Id.Value).ToList());
                View.SelectedTasks.ForEach(t => t.IsUnread = true);
            }
            else
            {
                _taskService.MarkTasksAsRead(View.SelectedTasks.Select(t => t.Id.Value).ToList());
                View.SelectedTasks.ForEach(t => t.IsUnread = false);
            }

            View.RefreshGrids();
            UpdateViewButtons();
        }

        /// <summary>
        /// The forward button is enabled only when all selected tasks share one type, so the first
        /// task's type stands for the whole selection.
        /// </summary>
        public void ForwardSelectedTasksToNode()
        {
            if (!GetAuthorizationAndCommentForTaskAction(TaskAction.Forward))
            {
                return;
            }

            // Only permission, project-approval and MFL-approval tasks can be forwarded to a node.
            // Each gets a node-selection dialog restricted to suitable nodes, and other types open
            // nothing.
            var selectedTask = View.SelectedTasks[0];

            switch (selectedTask.TaskType)
            {
                case TaskType.RequestPermissions:
                    DoNodeSelectionToForwardTasks(CreateSelectNodeParameterToForwardTaskForPermissionTask());
                    break;
                case TaskType.RequestDeviceForProject:
                    DoNodeSelectionToForwardTasks(CreateSelectNodeParameterToForwardTaskForProjectApprovalTask());
                    break;
                case TaskType.AddDeviceToMfl:
                    DoNodeSelectionToForwardTasks(CreateSelectNodeParameterToForwardTaskForMflApprovalTask());
                    break;
            }

            // Merged after the node dialog closes, whether or not a node was chosen.
            RefreshTasks(_lastTaskFilterRequestProvider, false);
        }

        /// <summary>
        /// Event registration comes first, so reload and save notifications raised while loading
        /// are not lost. The selected node starts as the user's OEM node when it has both a name
        /// and an Id. Otherwise the view shows an empty name with NodeType.Undefined and
        /// _currentSelectedNode keeps its earlier value.
        /// </summary>
        public override void OnViewLoaded()
        {
            RegisterEvents();
            CheckIfQsTaskTabShouldBeVisible();
            var nodeName = string.Empty;
            var nodeType = NodeType.Undefined;
            // The null-conditional covers a user without OEM configuration; in that case the
            // comparison sees null and the default node is skipped.
            if (!string.IsNullOrEmpty((string)_applicationContextProvider.User.ConfigData.Oem?.NodeName))
            {
                if (_applicationContextProvider.User.ConfigData.Oem.Id.HasValue)
                {
                    _currentSelectedNode = _applicationContextProvider.User.ConfigData.Oem;
                    // The node name is looked up for the user's data language, so the label
                    // follows that setting rather than the UI language.
                    nodeName = _applicationContextProvider.User.ConfigData.Oem.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
                    nodeType = _applicationContextProvider.User.ConfigData.Oem.NodeType;
                }
            }
            // Called on every load, including when no OEM node was found.
            View.SetSelectedNode(nodeName, nodeType);
            base.OnViewLoaded();
        }

        /// <summary>
        /// Releases the two subscriptions taken in OnViewLoaded before base cleanup, so a closed
        /// view no longer reacts to reload or save events.
        /// </summary>
        public override void OnViewCleanup()
        {
            UnregisterEvents();
            base.OnViewCleanup();
        }

        /// <summary>
        /// True only for nodes where the user may read tasks and that are neither root nor OEM
        /// items.
        /// </summary>
        private static bool IsValidNodeTypeSelected(Node node)
        {
            return node.HasPermission(NodePermissionFunction.ReadTask) && !node.NodeType.IsRootOrOemItem();
        }

        /// <summary>
        /// Opens the modal comment dialog and reads the result back from the same parameter object
        /// after Publish returns. That only works because the dialog writes into this object before
        /// returning. YesToAll is not offered, so Yes is the only answer that lets the action go
        /// on.
        /// </summary>
        private bool GetAuthorizationAndCommentForTaskAction(TaskAction taskAction)
        {
            var taskProtocolParameter = new TaskProtocolParameter
            {
                CallingForm = View.ParentFormOrSelf,
                TaskAction = taskAction,
                IsMultipleCommit = true,
                NumberOfTasks = View.SelectedTasks.Count,
                NotAllowedResultButtons = new List<ResultParameter.ResultEnum>
                {
                    ResultParameter.ResultEnum.YesToAll
                }
            };
            // The dialog is told the action and the number of selected tasks, so it can word its
            // question for a bulk operation.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.TaskComment,
                Parameter = taskProtocolParameter
            });

            // Any result other than Yes, including closing the dialog, cancels the whole action
            // and leaves the tasks untouched.
            if (taskProtocolParameter.Result != ResultParameter.ResultEnum.Yes)
            {
                return false;
            }

            // The comment is stored on each selected task object, so the tasks handed to the
            // service calls carry it as their protocol entry.
            View.SelectedTasks.ForEach(t => t.ProtocolEntryToAdd = taskProtocolParameter.Comment);
            return true;
        }

        /// <summary>
        /// The user picker allows several users, so one forward can add many recipients at once.
        /// </summary>
        private SelectUserParameter CreateSelectUserParameter()
        {
            var filterArgs = new SelectUserParameter
            {
                CallingForm = View.ParentFormOrSelf,
                GridSelectionMode = GridSelectionMode.MultiSelectionMode
            };

            return filterArgs;
        }

        /// <summary>
        /// Node picker for forwarding project-approval tasks: single selection, with nodes loaded
        /// for the current OEM. CurrentOemId falls back to 0 when it has no value.
        /// </summary>
        private SelectNodeParameter CreateSelectNodeParameterToForwardTaskForProjectApprovalTask()
        {
            var selectNodeParameter = new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                Caption = "LID_SelectNodeShell_ChooseProject",
                AllowMultiSelection = false,
                Nodes = _nodeService.GetNodesForCreateProjectTask(CurrentOemId.GetValueOrDefault())
            };

            return selectNodeParameter;
        }

        /// <summary>
        /// Same as the project picker, but with the node set for MFL tasks.
        /// </summary>
        private SelectNodeParameter CreateSelectNodeParameterToForwardTaskForMflApprovalTask()
        {
            var selectNodeParameter = new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                Caption = "LID_SelectNodeShell_ChooseMfl",
                AllowMultiSelection = false,
                Nodes = _nodeService.GetNodesForCreateMflTask(CurrentOemId.GetValueOrDefault())
            };

            return selectNodeParameter;
        }

        /// <summary>
        /// The permission-task picker leaves AllowMultiSelection at its default. The node set comes
        /// from the permission-task query for the current OEM.
        /// </summary>
        private SelectNodeParameter CreateSelectNodeParameterToForwardTaskForPermissionTask()
        {
            var filterArgs = new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                Caption = "LID_SelectNodeShell_ChooseNode",
                Nodes = _nodeService.GetNodesForNodePermissionTask(CurrentOemId.GetValueOrDefault())
            };

            return filterArgs;
        }

        /// <summary>
        /// Returns null for a null or empty Id list without calling the service. Otherwise it wraps
        /// the loaded devices in a clipboard object.
        /// </summary>
        private async System.Threading.Tasks.Task<DevicesClipboard> GetDevicesForClipboard(List<int> deviceIdsToDrag)
        {
            if (deviceIdsToDrag == null || deviceIdsToDrag.Count < 1)
            {
                return null;
            }

            var composedDevices = await LoadDevicesForClipboardAsync(deviceIdsToDrag);

            return new DevicesClipboard
            {
                ComposedDevices = composedDevices
            };
        }

        private System.Threading.Tasks.Task<List<ComposedDevice>> LoadDevicesForClipboardAsync(List<int> deviceIdsToDrag)
        {
            // Task.Run moves the device query off the UI thread, so the view stays responsive
            // while devices load for a drag.
            return System.Threading.Tasks.Task.Run(() => _queryDevicesService.GetComposedDevicesByDeviceIds(deviceIdsToDrag));
        }

        /// <summary>
        /// The ConsolidateApprovalTasks job type lets job listeners on the session bus tell this
        /// job apart from others.
        /// </summary>
        private void PublishJobCreatedEvent()
        {
            SessionEventAggregator.GetEvent<JobCreatedEvent>().Publish(JobType.ConsolidateApprovalTasks);
        }

        /// <summary>
        /// A null node, for example when the dialog is closed without a choice, leaves the current
        /// filter node as it was.
        /// </summary>
        private void StructureNodeSelected(Node node)
        {
            if (node == null)
            {
                return;
            }

            _currentSelectedNode = node;
            // The label and refresh buttons are updated at once, using the same rule as
            // UpdateViewButtons.
            View.SetSelectedNode(node.NodeName[_applicationContextProvider.User.ConfigData.Custom.DataLanguage], node.NodeType);
            View.EnableRefreshButtons(_currentSelectedNode.HasPermission(NodePermissionFunction.ReadTask), IsValidNodeTypeSelected(_currentSelectedNode));
        }

        /// <summary>
        /// The picker opens with the current filter node preselected, so _currentSelectedNode must
        /// have an Id at this point.
        /// </summary>
        private SelectNodeParameter CreateSelectNodeParameter()
        {
            var filterArgs = new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                PreselectedNodeId = _currentSelectedNode.Id.Value,
                Caption = "LID_SelectNodeShell_ChooseNode",
                Nodes = _nodeService.GetNodesForTaskViewNodesFilter(CurrentOemId.GetValueOrDefault())
            };

            return filterArgs;
        }

        /// <summary>
        /// RequestReloadTaskViewEvent carries a Type payload, so it is routed to the
        /// RefreshTasks(Type) overload. TaskSavedEvent goes to TaskSaved.
        /// </summary>
        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<RequestReloadTaskViewEvent>().Subscribe(RefreshTasks);
            _eventAggregator.GetEvent<TaskSavedEvent>().Subscribe(TaskSaved);
        }

        /// <summary>
        /// The payload type is ignored: any reload request triggers a merge refresh with the last
        /// filter.
        /// </summary>
        private void RefreshTasks(Type obj)
        {
            RefreshTasks(_lastTaskFilterRequestProvider, false);
        }

        /// <summary>
        /// Each Unsubscribe here matches a Subscribe in RegisterEvents.
        /// </summary>
        private void UnregisterEvents()
        {
            SessionEventAggregator.GetEvent<RequestReloadTaskViewEvent>().Unsubscribe(RefreshTasks);
            _eventAggregator.GetEvent<TaskSavedEvent>().Unsubscribe(TaskSaved);
        }

        /// <summary>
        /// Copies the saved task's state onto the grid instance with the same Id. Because the typed
        /// lists share instances with AllTasks, their rows show the change too. No fetch is needed,
        /// just a redraw and a new button check.
        /// </summary>
        private void TaskSaved(Task savedTask)
        {
            var gridInstanceTask = View.AllTasks.FirstOrDefault(t => t.Id.Value == savedTask.Id.Value);
            savedTask?.CloneTo(gridInstanceTask);
            View.RefreshGrids();
            UpdateViewButtons();
        }

        /// <summary>
        /// False for an empty list. For example, two DeviceTasks return true, while a DeviceTask
        /// plus a QSCheck task return false. Every Is...Allowed check starts with this test, and
        /// because &amp;&amp; short-circuits, tasks[0] is safe to read in the checks that follow
        /// it.
        /// </summary>
        private bool CheckCountAndAllTasksHaveSameType(IList<Task> tasks)
        {
            return tasks.Count > 0 && tasks.All(t => t.TaskType == tasks[0].TaskType);
        }

        /// <summary>
        /// Only the first task's type is checked; the same-type check that runs before it makes
        /// that type stand for all.
        /// </summary>
        private bool CheckNotAllowedTaskTypes(IList<Task> tasks, params TaskType[] notAllowedTaskTypes)
        {
            return !notAllowedTaskTypes.Contains(tasks[0].TaskType);
        }

        /// <summary>
        /// Applies only when the first task is an MFL or project approval task; every other type
        /// passes. For those two types, each task must carry a device and none of the devices may
        /// be Erroneous.
        /// </summary>
        private bool IfApprovalTaskNoErroroneousDevicesAreAllowed(IList<Task> tasks)
        {
            if (!(tasks[0].TaskType == TaskType.AddDeviceToMfl || tasks[0].TaskType == TaskType.RequestDeviceForProject))
            {
                return true;
            }

            foreach (var task in tasks)
            {
                // A task that does not implement IHaveTaskDevice gives null here and fails the
                // check just like a task without a device.
                var taskDevice = task as IHaveTaskDevice;
                if (taskDevice?.TaskDevice == null)
                {
                    //no device at task
                    return false;
                }

                if (taskDevice.TaskDevice.DeviceStatus == DeviceStatus.Erroneous)
                {
                    //erroneous device
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reject is allowed only for a single-type selection in which each task lists
        /// IsRejectingAllowed among its allowed functions.
        /// </summary>
        private bool IsRejectingAllowedForAllSelectedTasks(IList<Task> tasks)
        {
            return CheckCountAndAllTasksHaveSameType(tasks) && tasks.All(t => t.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsRejectingAllowed));
        }

        private bool IsForwardingToNodeAllowedForAllSelectedTasks(IList<Task> tasks)
        {
            return CheckCountAndAllTasksHaveSameType(tasks) && tasks.All(t => t.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsForwardingToNodeAllowed));
        }

        private bool IsCommitingAllowedForAllSelectedTasks(IList<Task> tasks)
        {
            return CheckCountAndAllTasksHaveSameType(tasks) 
                && CheckNotAllowedTaskTypes(tasks,TaskType.RequestPermissions)
                && IfApprovalTaskNoErroroneousDevicesAreAllowed(tasks)
                && tasks.All(t => t.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsCommittingAllowed));
        }

        private bool IsSendingToRecipientAllowedForAllSelectedTasks(IList<Task> tasks)
        {
            return CheckCountAndAllTasksHaveSameType(tasks)
                && tasks.All(t => t.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsSendingToRecipientAllowed));
        }

        private bool IsSendingToSenderAllowedForAllSelectedTasks(IList<Task> tasks)
        {
            return CheckCountAndAllTasksHaveSameType(tasks)
                && CheckNotAllowedTaskTypes(tasks, TaskType.QSCheck)
                && tasks.All(t => t.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsSendingToSenderAllowed));
        }

        /// <summary>
        /// The current user must be a recipient of every selected task, and each task must have
        /// more than one recipient, so a sole recipient can never remove themselves.
        /// FirstIndexOrDefault is compared with -1, the value used here for "no recipient matches".
        /// </summary>
        private bool IsDeleteRecipientAtTaskAllowedForAllSelectedTasks(IList<Task> tasks)
        {
            var currentUserId = _applicationContextProvider.User.Id;

            return CheckCountAndAllTasksHaveSameType(tasks)
                   && tasks.All(t => t.Recipients.Count > 1
                                     && t.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsRemovingRecipientsAllowed)
                                     && t.Recipients.FirstIndexOrDefault(r => r.User.Id == currentUserId) != -1);
        }

        private bool IsAddRecipientToTaskAllowedForAllSelectedTasks(IList<Task> tasks)
        {
            return CheckCountAndAllTasksHaveSameType(tasks) && tasks.All(t => t.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsAddingRecipientsAllowed));
        }

        private bool IsCancelingAllowedForAllSelectedTasks(IList<Task> tasks)
        {
            return CheckCountAndAllTasksHaveSameType(tasks) && tasks.All(t => t.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsCancelingAllowed));
        }

        /// <summary>
        /// Splits a list into chunks of at most 25, in order: 60 tasks give 25, 25 and 10, and an
        /// empty list gives no packages. RemoveRange empties the list it receives, so the caller
        /// must not need that list afterwards.
        /// </summary>
        private List<List<Task>> CreateTasksPackage(List<Task> tasks)
        {
            var packages = new List<List<Task>>();

            while (tasks.Count > 0)
            {
                packages.Add(tasks.Take(25).ToList());
                // The ternary caps the removal at what is left, so the last, shorter chunk does
                // not run past the end of the list.
                tasks.RemoveRange(0, tasks.Count >= 25 ? 25 : tasks.Count);
            }

            return packages;
        }

        /// <summary>
        /// Each lambda captures its own package, so running action i commits only the i-th chunk of
        /// 25.
        /// </summary>
        private List<Action> BuildActionListToCommitTasks(List<Task> tasks)
        {
            return CreateTasksPackage(tasks).Select(t => (Action)(() => CommitTasks(t))).ToList();
        }

        private List<Action> BuildActionListToRejectTasks(List<Task> tasks)
        {
            return CreateTasksPackage(tasks).Select(t => (Action) (() => RejectTasks(t))).ToList();
        }

        private List<Action> BuildActionListToCancelTasks(List<Task> tasks)
        {
            return CreateTasksPackage(tasks).Select(t => (Action)(() => CancelTasks(t))).ToList();
        }

        private List<Action> BuildActionListToRemoveMeAsRecipient(List<Task> tasks)
        {
            return CreateTasksPackage(tasks).Select(t => (Action)(() => RemoveMeAsRecipient(t))).ToList();
        }

        private List<Action> BuildActionListToSendTasksToSender(List<Task> tasks)
        {
            return CreateTasksPackage(tasks).Select(t => (Action)(() => SendTasksToSender(t))).ToList();
        }

        private List<Action> BuildActionListToSendTasksToRecipient(List<Task> tasks)
        {
            return CreateTasksPackage(tasks).Select(t => (Action)(() => SendTasksToRecipient(t))).ToList();
        }

        private List<Action> BuildActionListToForwardTasksToUsers(List<Task> tasks, List<User> users)
        {
            return CreateTasksPackage(tasks).Select(t => (Action)(() => AddRecipientToTasks(t, users))).ToList();
        }

        private List<Action> BuildActionListToForwardTasksToNode(List<Task> tasks, int nodeId)
        {
            return CreateTasksPackage(tasks).Select(t => (Action)(() => ForwardTasksToNode(t, nodeId))).ToList();
        }

        /// <summary>
        /// The first task's type picks the service, and the whole package is cast to that task
        /// class. Types with no case, such as permission requests, which are never committable,
        /// fall through without a call.
        /// </summary>
        private void CommitTasks(IList<Task> tasks)
        {
            switch (tasks[0].TaskType)
            {
                case TaskType.AddDeviceToMfl:
                    _mflTaskService.CommitMultipleMflTasks(tasks.Cast<AddDeviceToMflTask>());
                    break;
                case TaskType.DeviceTask:
                    _deviceTaskService.CommitMultipleDeviceTasks(tasks.Cast<DeviceTask>());
                    break;
                case TaskType.InquiryTask:
                    _inquiryTaskService.CommitMultipleInquiryTasks(tasks.Cast<RelatedInquiryTask>());
                    break;
                case TaskType.QSCheck:
                    _qsTaskService.CommitMultipleQsTasks(tasks.Cast<QSCheckTask>());
                    break;
                case TaskType.RequestDeviceForProject:
                    _projectTaskService.CommitProjectTask(tasks.Cast<AddDeviceToProjectTask>());
                    break;
                case TaskType.RequestNewDevice:
                    _requestDeviceTaskService.CommitMultipleRequestDeviceTasks(tasks.Cast<RequestDeviceTask>());
                    break;
                case TaskType.RequestNewManufacturer:
                    _requestManufacturerTaskService.CommitMultipleRequestNewManufacturerTasks(tasks.Cast<RequestManufacturerTask>());
                    break;
                case TaskType.TokenTask:
                    _tokenTaskService.CommitMultipleTokenTasks(tasks.Cast<TokenTask>());
                    break;
                case TaskType.PartsListNotification:
                    _partsListNotificationTaskService.CommitMultiplePartsListNotificationTasks(tasks.Cast<PartsListNotificationTask>());
                    break;
            }
        }

        /// <summary>
        /// MFL, project and new-device rejections can fail because a temporary device is still in
        /// use, so they run through the retry helper. Types with no case do nothing.
        /// </summary>
        private void RejectTasks(List<Task> tasks)
        {
            switch (tasks[0].TaskType)
            {
                case TaskType.AddDeviceToMfl:
                    RetryRejectWithEnforcedDeletionOfTemporaryDevice(
                        () => _mflTaskService.RejectMultipleMflTasks(tasks.Cast<AddDeviceToMflTask>(), false),
                        () => _mflTaskService.RejectMultipleMflTasks(tasks.Cast<AddDeviceToMflTask>(), true));
                    break;
                case TaskType.QSCheck:
                    _qsTaskService.RejectMultipleQsTasks(tasks);
                    break;
                case TaskType.RequestDeviceForProject:
                    RetryRejectWithEnforcedDeletionOfTemporaryDevice(
                        () => _projectTaskService.RejectMultipleProjectTasks(tasks.Cast<AddDeviceToProjectTask>(), false),
                        () => _projectTaskService.RejectMultipleProjectTasks(tasks.Cast<AddDeviceToProjectTask>(), true));
                    break;
                case TaskType.RequestNewDevice:
                    RetryRejectWithEnforcedDeletionOfTemporaryDevice(
                        () => _requestDeviceTaskService.RejectMultipleRequestDeviceTasks(tasks, false),
                        () => _requestDeviceTaskService.RejectMultipleRequestDeviceTasks(tasks, true));
                    break;
                case TaskType.RequestNewManufacturer:
                    _requestManufacturerTaskService.RejectMultipleRequestManufacturerTasks(tasks);
                    break;
                case TaskType.TokenTask:
                    _tokenTaskService.RejectMultipleTokenTasks(tasks);
                    break;
                case TaskType.PartsListNotification:
                    _partsListNotificationTaskService.RejectMultiplePartsListNotificationTasks(
                        tasks.Cast<PartsListNotificationTask>());
                    break;
                case TaskType.RequestPermissions:
                    _requestNodePermissionTaskService.RejectMultipleRequestNodePermissionTasks(tasks);
                    break;
            }
        }

        /// <summary>
        /// Cancellation dispatches like rejection: the three device-holding types go through the
        /// retry helper and the rest call their service once.
        /// </summary>
        private void CancelTasks(List<Task> tasks)
        {
            switch (tasks[0].TaskType)
            {
                case TaskType.AddDeviceToMfl:
                    RetryCancelWithEnforcedDeletionOfTemporaryDevice(
                        () => _mflTaskService.CancelMultipleMflTasks(tasks.Cast<AddDeviceToMflTask>(), false),
                        () => _mflTaskService.CancelMultipleMflTasks(tasks.Cast<AddDeviceToMflTask>(), true));
                    break;
                case TaskType.DeviceTask:
                    _deviceTaskService.CancelMultipleDeviceTasks(tasks);
                    break;
                case TaskType.InquiryTask:
                    _inquiryTaskService.CancelMultipleInquiryTasks(tasks);
                    break;
                case TaskType.QSCheck:
                    _qsTaskService.CancelMultipleQsTasks(tasks);
                    break;
                case TaskType.RequestDeviceForProject:
                    RetryCancelWithEnforcedDeletionOfTemporaryDevice(
                        () => _projectTaskService.CancelMultipleProjectTasks(tasks.Cast<AddDeviceToProjectTask>(), false),
                        () => _projectTaskService.CancelMultipleProjectTasks(tasks.Cast<AddDeviceToProjectTask>(), true));
                    break;
                case TaskType.RequestNewDevice:
                    RetryCancelWithEnforcedDeletionOfTemporaryDevice(
                        () => _requestDeviceTaskService.CancelMultipleRequestDeviceTasks(tasks, false),
                        () => _requestDeviceTaskService.CancelMultipleRequestDeviceTasks(tasks, true));
                    break;
                case TaskType.RequestNewManufacturer:
                    _requestManufacturerTaskService.CancelMultipleRequestManufacturerTasks(tasks);
                    break;
                case TaskType.TokenTask:
                    _tokenTaskService.CancelMultipleTokenTasks(tasks);
                    break;
                case TaskType.PartsListNotification:
                    _partsListNotificationTaskService.CancelMultiplePartsListNotificationTasks(
                        tasks.Cast<PartsListNotificationTask>());
                    break;
                case TaskType.RequestPermissions:
                    _requestNodePermissionTaskService.CancelMultipleRequestNodePermissionTasks(tasks);
                    break;
            }
        }

        /// <summary>
        /// The first call runs without forcing deletion of the temporary device. If that throws
        /// DeviceIsStillInUseException, the user is asked and, if they agree, the forcing variant
        /// runs. A second failure of that kind only shows a message, and exceptions of other types
        /// propagate unchanged.
        /// </summary>
        private void RetryCancelWithEnforcedDeletionOfTemporaryDevice(Action executeWithoutEnforcingToDeleteTemporaryDevice, Action executeOnlyIfDeviceIsStillInUse)
        {
            try
            {
                executeWithoutEnforcingToDeleteTemporaryDevice();
            }
            catch (DeviceIsStillInUseException)
            {
                // If the user declines, the helper returns quietly and the package stays
                // uncancelled.
                if (View.AskForEnforceCancelTasks())
                {
                    try
                    {
                        executeOnlyIfDeviceIsStillInUse();
                    }
                    catch (DeviceIsStillInUseException)
                    {
                        View.ShowCouldNotCancelDeviceTasksMessage();
                    }
                }
            }
        }

        /// <summary>
        /// Same two-step pattern as the cancel helper, but with the reject wording for the question
        /// and the failure message.
        /// </summary>
        private void RetryRejectWithEnforcedDeletionOfTemporaryDevice(Action executeWithoutEnforcingToDeleteTemporaryDevice, Action executeOnlyIfDeviceIsStillInUse)
        {
            try
            {
                executeWithoutEnforcingToDeleteTemporaryDevice();
            }
            catch (DeviceIsStillInUseException)
            {
                if (View.AskForEnforceRejectTasks())
                {
                    try
                    {
                        executeOnlyIfDeviceIsStillInUse();
                    }
                    catch (DeviceIsStillInUseException)
                    {
                        View.ShowCouldNotRejectDeviceTasksMessage();
                    }
                }
            }
        }

        /// <summary>
        /// QS check tasks have no case here, in line with the send-to-sender button being disabled
        /// for them. MFL and project tasks are passed as typed lists, while the other services take
        /// the base task list.
        /// </summary>
        private void SendTasksToSender(List<Task> tasks)
        {
            switch (tasks[0].TaskType)
            {
                case TaskType.AddDeviceToMfl:
                    _mflTaskService.SendMultipleMflTasksToSender(tasks.Cast<AddDeviceToMflTask>().ToList());
                    break;
                case TaskType.DeviceTask:
                    _deviceTaskService.SendMultipleDeviceTasksToSender(tasks);
                    break;
                case TaskType.InquiryTask:
                    _inquiryTaskService.SendMultipleInquiryTasksToSender(tasks);
                    break;
                case TaskType.RequestDeviceForProject:
                    _projectTaskService.SendMultipleProjectTasksToSender(tasks.Cast<AddDeviceToProjectTask>().ToList());
                    break;
                case TaskType.RequestNewDevice:
                    _requestDeviceTaskService.SendMultipleRequestDeviceTasksToSender(tasks);
                    break;
                case TaskType.RequestNewManufacturer:
                    _requestManufacturerTaskService.SendMultipleRequestManufacturerTasksToSender(tasks);
                    break;
                case TaskType.TokenTask:
                    _tokenTaskService.SendMultipleTokenTasksToSender(tasks);
                    break;
                case TaskType.PartsListNotification:
                    _partsListNotificationTaskService.SendToSenderMultiplePartsListNotificationTasks(
                        tasks.Cast<PartsListNotificationTask>());
                    break;
                case TaskType.RequestPermissions:
                    _requestNodePermissionTaskService.SendMultipleRequestNodePermissionTasksToSender(tasks);
                    break;
            }
        }

        /// <summary>
        /// Dispatch mirrors SendTasksToSender, again without a QS case.
        /// </summary>
        private void SendTasksToRecipient(List<Task> tasks)
        {
            switch (tasks[0].TaskType)
            {
                case TaskType.AddDeviceToMfl:
                    _mflTaskService.SendMultipleMflTasksToRecipient(tasks.Cast<AddDeviceToMflTask>().ToList());
                    break;
                case TaskType.DeviceTask:
                    _deviceTaskService.SendMultipleDeviceTasksToRecipient(tasks);
                    break;
                case TaskType.InquiryTask:
                    _inquiryTaskService.SendMultipleInquiryTasksToRecipient(tasks);
                    break;
                case TaskType.RequestDeviceForProject:
                    _projectTaskService.SendMultipleProjectTasksToRecipient(tasks.Cast<AddDeviceToProjectTask>().ToList());
                    break;
                case TaskType.RequestNewDevice:
                    _requestDeviceTaskService.SendMultipleRequestDeviceTasksToRecipient(tasks);
                    break;
                case TaskType.RequestNewManufacturer:
                    _requestManufacturerTaskService.SendMultipleRequestManufacturerTasksToRecipient(tasks);
                    break;
                case TaskType.TokenTask:
                    _tokenTaskService.SendMultipleTokenTasksToRecipient(tasks);
                    break;
                case TaskType.PartsListNotification:
                    _partsListNotificationTaskService.SendToRecipientMultiplePartsListNotificationTasks(
                        tasks.Cast<PartsListNotificationTask>());
                    break;
                case TaskType.RequestPermissions:
                    _requestNodePermissionTaskService.SendMultipleRequestNodePermissionTasksToRecipient(tasks);
                    break;
            }
        }

        /// <summary>
        /// The services differ in how they take recipients: some get the User objects, others a
        /// list of user Ids, so each chosen user must have an Id for those types. Inquiry tasks
        /// have no case.
        /// </summary>
        private void AddRecipientToTasks(List<Task> tasks, List<User> users)
        {
            switch (tasks[0].TaskType)
            {
                case TaskType.DeviceTask:
                    _deviceTaskService.ForwardMultipleDeviceTasks(tasks, users);
                    break;
                case TaskType.QSCheck:
                    _qsTaskService.ForwardMultipleQsTasks(tasks, users);
                    break;
                case TaskType.RequestNewManufacturer:
                    _requestManufacturerTaskService.ForwardMultipleRequestManufacturerTasks(tasks, users);
                    break;
                case TaskType.RequestNewDevice:
                    // Recipients are passed as Id values for this type.
                    _requestDeviceTaskService.AddRecipientsMultilpleRequestDeviceTasks(tasks, users.Select(x => x.Id.Value).ToList());
                    break;
                case TaskType.AddDeviceToMfl:
                    _mflTaskService.AddRecipientsMultipleMflTasks(tasks.Cast<AddDeviceToMflTask>().ToList(), users.Select(x => x.Id.Value).ToList());
                    break;
                case TaskType.RequestDeviceForProject:
                    _projectTaskService.AddRecipientsMultilpleProjectTasks(tasks.Cast<AddDeviceToProjectTask>().ToList(), users.Select(x => x.Id.Value).ToList());
                    break;
                case TaskType.TokenTask:
                    _tokenTaskService.ForwardMultipleTokenTasks(tasks, users.Select(x => x.Id.Value).ToList());
                    break;
                case TaskType.PartsListNotification:
                    _partsListNotificationTaskService.ForwardMultiplePartsListNotificationTasks((IEnumerable<Task>)tasks, users.Select(x => x.Id.Value).ToList());
                    break;
                case TaskType.RequestPermissions:
                    _requestNodePermissionTaskService.AddRecipientsMultilpleRequestPermissionTasks(tasks, users.Select(x => x.Id.Value).ToList());
                    break;
            }
        }

        /// <summary>
        /// A one-item Id list holding the current user is built once and handed to whichever
        /// service matches the package's type.
        /// </summary>
        private void RemoveMeAsRecipient(List<Task> tasks)
        {
            var userIds = new List<int>() { _applicationContextProvider.User.Id };
            switch (tasks[0].TaskType)
            {
                case TaskType.DeviceTask:
                    _deviceTaskService.RemoveRecipientsMultipleDeviceTasks(tasks, userIds);
                    break;
                case TaskType.QSCheck:
                    _qsTaskService.RemoveRecipientsMultipleQSTasks(tasks, userIds);
                    break;
                case TaskType.RequestNewManufacturer:
                    _requestManufacturerTaskService.RemoveRecipientsMultipleRequestManufacturerTasks(tasks, userIds);
                    break;
                case TaskType.RequestNewDevice:
                    _requestDeviceTaskService.RemoveRecipientsMultipleRequestDeviceTasks(tasks, userIds);
                    break;
                case TaskType.AddDeviceToMfl:
                    _mflTaskService.RemoveRecipientsMultipleMflTasks(tasks, userIds);
                    break;
                case TaskType.RequestDeviceForProject:
                    _projectTaskService.RemoveRecipientsMultipleProjectTasks(tasks, userIds);
                    break;
                case TaskType.TokenTask:
                    _tokenTaskService.RemoveRecipientsMultipleTokenTasks(tasks, userIds);
                    break;
                case TaskType.PartsListNotification:
                    _partsListNotificationTaskService.RemoveRecipientsMultiplePartsListNotificationTasks(tasks, userIds);
                    break;
                case TaskType.RequestPermissions:
                    _requestNodePermissionTaskService.RemoveRecipientsMultipleRequestNodePermissionTasks(tasks, userIds);
                    break;
            }
        }

        /// <summary>
        /// The Id is the target node chosen in the picker, and the same Id is used for every
        /// package.
        /// </summary>
        private void ForwardTasksToNode(List<Task> tasks, int id)
        {
            try
            {
                switch (tasks[0].TaskType)
                {
                    case TaskType.RequestPermissions:
                        _requestNodePermissionTaskService.ForwardMultipleRequestNodePermissionTasks(tasks, id);
                        break;
                    case TaskType.RequestDeviceForProject:
                        _projectTaskService.ForwardMultipleProjectTasks(tasks.Cast<AddDeviceToProjectTask>(), id);
                        break;
                    case TaskType.AddDeviceToMfl:
                        _mflTaskService.ForwardMultipleMflTasks(tasks.Cast<AddDeviceToMflTask>(), id);
                        break;
                }
            }
            catch (NoPersonsResponsibleForNodeAreFoundException)
            {
                // Caught per package, so a progress run over several packages can show this
                // message more than once.
                View.ShowNoPersonsResponsibleForNodeWereFoundMessage();
            }
        }

        /// <summary>
        /// Uses the same temporary-subscription pattern as ShowNodeSelection. The forwarding
        /// happens inside NodeSelectedToForwardTo while the picker is being published.
        /// </summary>
        private void DoNodeSelectionToForwardTasks(SelectNodeParameter selectNodeParameter)
        {
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(NodeSelectedToForwardTo);
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectNodeShell,
                Parameter = selectNodeParameter
            });
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(NodeSelectedToForwardTo);
        }

        /// <summary>
        /// A node without an Id, for example a placeholder returned when nothing was picked, ends
        /// the forward with no service call.
        /// </summary>
        private void NodeSelectedToForwardTo(Node node)
        {
            if (!node.Id.HasValue)
            {
                return;
            }

            var actionList = BuildActionListToForwardTasksToNode(View.SelectedTasks.ToList(), node.Id.Value);

            // Uses the same 25-task threshold as the other bulk actions: one inline package, or
            // the progress shell for more.
            if (View.SelectedTasks.Count <= 25)
            {
                actionList[0]();
            }
            else
            {
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.GenericProgressView,
                    Parameter = new GenericProgressParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        PacketSizePerAction = 25,
                        TotalNumberOfItems = View.SelectedTasks.Count,
                        ActionList = actionList,
                        ViewCaption = View.GetForwardTasksToNodeFormCaption(),
                        ObjectTypeName = View.GetTasksResourceName()
                    }
                });
            }
        }

        /// <summary>
        /// Each ShowEdit method publishes a shell request for its task class, with a parameter
        /// holding the task object itself, so edits act on the instance the grid shows.
        /// </summary>
        private void ShowEditQsTaskShell(QSCheckTask task)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.EditQsTask,
                Parameter = new Lanvolia.WcfClient.Common.Parameters.Tasks.TaskEditQsTaskParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Task = task
                }
            });
        }

        private void ShowEditDeviceTaskShell(DeviceTask task)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.EditDeviceTask,
                Parameter = new Lanvolia.WcfClient.Common.Parameters.Tasks.TaskEditDeviceTaskParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Task = task
                }
            });
        }

        private void ShowEditInquiryTaskShell(RelatedInquiryTask task)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.EditInquiryTask,
                Parameter = new Lanvolia.WcfClient.Common.Parameters.Tasks.TaskEditInquiryTaskParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Task = task
                }
            });
        }

        /// <summary>
        /// The parameter type names its namespace in full, the same way as in the other ShowEdit
        /// methods.
        /// </summary>
        private void ShowEditRequestAddDeviceToMflTaskShell(AddDeviceToMflTask task)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.EditAddDeviceToMflTask,
                Parameter = new Lanvolia.WcfClient.Common.Parameters.Tasks.TaskEditAddDeviceToMflTaskParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Task = task
                }
            });
        }

        private void ShowEditRequestAddDeviceToProjectTask(AddDeviceToProjectTask task)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.EditAddDeviceToProjectTask,
                Parameter = new Lanvolia.WcfClient.Common.Parameters.Tasks.TaskEditAddDeviceToProjectTaskParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Task = task
                }
            });
        }

        private void ShowEditRequestNewDeviceTaskShell(RequestDeviceTask task)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.EditRequestNewDeviceTask,
                Parameter = new Lanvolia.WcfClient.Common.Parameters.Tasks.TaskEditRequestNewDeviceParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Task = task
                }
            });
        }

        private void ShowEditRequestNewManufacturerTaskShell(RequestManufacturerTask task)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.EditRequestNewManufacturerTask,
                Parameter = new Lanvolia.WcfClient.Common.Parameters.Tasks.TaskEditRequestNewManufacturerParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Task = task
                }
            });
        }

        private void ShowEditRequestNodePermissionsTaskShell(RequestNodePermissionTask task)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.EditRequestNodePermissionsTask,
                Parameter = new Lanvolia.WcfClient.Common.Parameters.Tasks.TaskEditRequestNodePermissionsParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Task = task
                }
            });
        }

        private void ShowEditTokenTaskShell(TokenTask task)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.EditTokenTask,
                Parameter = new Lanvolia.WcfClient.Common.Parameters.Tasks.TaskEditTokenTaskParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Task = task
                }
            });
        }

        /// <summary>
        /// Opened from ShowTaskDetails when the runtime type name is PartsListNotificationTask.
        /// </summary>
        private void ShowEditPartsListNotificationTaskShell(PartsListNotificationTask task)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.EditPartsListNotificationTask,
                Parameter = new Lanvolia.WcfClient.Common.Parameters.Tasks.TaskEditPartsListNotificationTaskParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Task = task
                }
            });
        }

        /// <summary>
        /// Runs during AddRecipientsToTask while the select-user shell is being published. It
        /// forwards the selection to the chosen users in packages of 25, inline or through the
        /// progress shell.
        /// </summary>
        private void UsersSelectedToForwardTo(List<User> users)
        {
            var actionList = BuildActionListToForwardTasksToUsers(View.SelectedTasks.ToList(), users);

            if (View.SelectedTasks.Count <= 25)
            {
                actionList[0]();
            }
            else
            {
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.GenericProgressView,
                    Parameter = new GenericProgressParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        PacketSizePerAction = 25,
                        TotalNumberOfItems = View.SelectedTasks.Count,
                        ActionList = actionList,
                        ViewCaption = View.GetForwardTasksToUsersFormCaption(),
                        ObjectTypeName = View.GetTasksResourceName()
                    }
                });
            }
        }

        /// <summary>
        /// The QS tab is shown only to users whose global permissions include being a QS task
        /// recipient; it is checked once, when the view loads.
        /// </summary>
        private void CheckIfQsTaskTabShouldBeVisible()
        {
            View.SetQsTaskTabVisibility(_applicationContextProvider.User.GlobalPermissionFunctions.Contains(GlobalPermissionFunction.RecipientForQsTask));
        }
    }
}
