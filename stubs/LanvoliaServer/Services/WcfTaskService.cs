// Stand-in of the Lanvolia server: IWcfTaskService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfTaskService : IWcfTaskService
    {
        public IList<TaskDto> GetOpenTasks() => OpenTasksOf(Session.Current).Select(WithFunctions).ToList();

        public TaskDto GetTaskById(int id) => WithFunctions(Task(id));

        public IList<TaskCommentDto> GetProtocolEntriesForTask(int taskId) => Protocol(Task(taskId).Id.Value);

        public void AddTaskProtocolEntry(int taskId, string comment) => AddProtocol(Task(taskId), ProtocolEventEnum.CommentChanged, comment, false);

        public void MarkTasksAsRead(IList<int> taskIds) => taskIds.Select(Task).ToList().ForEach(t => t.IsUnread = false);

        public void MarkTasksAsUnread(IList<int> taskIds) => taskIds.Select(Task).ToList().ForEach(t => t.IsUnread = true);

        public int CreateConsolidateApprovalTasksJob() => WcfReportService.Run(JobTypeEnum.ConsolidateApprovalTasks, new ConsolidateApprovalTasksJobParametersDto(), null, token => new NoJobResultDto());

        public IList<RelatedInquiryTaskDto> GetInquiryTasksFor(int taskId) => Store.Where<InquiryTaskDto>(("InquiredTaskId", taskId)).Select(t => new RelatedInquiryTaskDto { InquiryTask = t, IsAllowedToQueryDetails = Mine().Contains(t) }).ToList();

        public void CreateDeviceTask(CreateDeviceTaskRequestDto createDeviceTaskRequest)
        {
            foreach (int deviceId in createDeviceTaskRequest.DeviceIds)
            {
                Create(new DeviceTaskDto { TaskType = TaskTypeEnum.DeviceTask, DeviceId = Device(deviceId) }, createDeviceTaskRequest.Comment, createDeviceTaskRequest.RecipientIds);
            }
        }

        public void CommitMultipleDeviceTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Done);

        public void SendToRecipientMultipleDeviceTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessRecipient);

        public void SendToSenderMultipleDeviceTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessSender);

        public void CancelMultipleDeviceTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Canceled);

        public void AddRecipientsMultipleDeviceTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, true);

        public void RemoveRecipientsMultipleDeviceTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, false);

        public void CreateRequestDeviceTask(CreateRequestDeviceTaskRequestDto createRequestDeviceTask)
        {
            DeviceDto requested = createRequestDeviceTask.Device;
            if (new WcfComposedDeviceService().DeviceHasNoUniqueIdentity(new DeviceIdentityInformationDto { DeviceId = requested.Id, ManufacturerId = requested.ManufacturerId, ArticleNumber = requested.ArticleNumber }))
            {
                throw Session.Fault<DeviceHasNoUniqueManufacturerAndArticleNumberFault>();
            }

            UniversalApprovalDto approval = Store.Where<UniversalApprovalDto>(("ApprovedInNodeId", createRequestDeviceTask.NodeId)).FirstOrDefault(u => WcfUniversalApprovalService.Approves(u, requested));
            if (approval != null)
            {
                throw new FaultException<DeviceIsAlreadyApprovedByUniversalApprovalFault>(new DeviceIsAlreadyApprovedByUniversalApprovalFault { NodeId = createRequestDeviceTask.NodeId, DeviceId = requested.Id }, "DeviceIsAlreadyApprovedByUniversalApprovalException");
            }

            requested.DeviceStatus = requested.Id == null ? DeviceStatusEnum.Temporary : requested.DeviceStatus;
            DeviceDto device = Store.Save(requested);
            Store.SaveAll(createRequestDeviceTask.DeviceDocumentLinks?.Select(l => { l.DeviceId = device.Id.Value; return l; }));
            NodeDto node = WcfNodeService.Node(createRequestDeviceTask.NodeId);
            Create(new RequestDeviceTaskDto { TaskType = TaskTypeEnum.RequestNewDevice, DeviceId = device.Id.Value, RequestedNodeId = node.Id.Value, RequestedNodeNamePath = node.NodeNamePath }, createRequestDeviceTask.Comment, null);
        }

        public void CommitMultipleRequestDeviceTasks(IList<UpdateRequestDeviceTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Done);

        public void SendToRecipientMultipleRequestDeviceTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessRecipient);

        public void SendToSenderMultipleRequestDeviceTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessSender);

        public void CancelMultipleRequestDeviceTasks(IList<CancelRequestDeviceTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Canceled);

        public void AddRecipientsMultipleRequestDeviceTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, true);

        public void RemoveRecipientsMultipleRequestDeviceTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, false);

        public void RejectMultipleRequestDeviceTasks(IList<RejectRequestDeviceTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Rejected);

        public void CreateRequestManufacturerTask(CreateRequestManufacturerTaskRequestDto createRequestManufacturerTask)
        {
            if (Store.All<ManufacturerDto>().Any(m => string.Equals(m.ManufacturerName?.Trim(), createRequestManufacturerTask.ManufacturerName?.Trim(), StringComparison.OrdinalIgnoreCase)))
            {
                throw Session.Fault<ManufacturerNameAlreadyExistsFault>();
            }

            Create(new RequestManufacturerTaskDto { TaskType = TaskTypeEnum.RequestNewManufacturer, ManufacturerName = createRequestManufacturerTask.ManufacturerName, CompanyData = createRequestManufacturerTask.CompanyData }, createRequestManufacturerTask.Comment, null);
        }

        public void CommitMultipleRequestManufacturerTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Done);

        public void SendToRecipientMultipleRequestManufacturerTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessRecipient);

        public void SendToSenderMultipleRequestManufacturerTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessSender);

        public void CancelMultipleRequestManufacturerTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Canceled);

        public void AddRecipientsMultipleRequestManufacturerTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, true);

        public void RemoveRecipientsMultipleRequestManufacturerTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, false);

        public void RejectMultipleRequestManufacturerTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Rejected);

        public void CreateRequestNodePermissionTask(CreateNodePermissionTaskRequestDto createNodePermissionTask)
        {
            NodeDto node = WcfNodeService.Node(createNodePermissionTask.NodeId);
            Create(new RequestNodePermissionTaskDto
            {
                TaskType = TaskTypeEnum.RequestPermissions, NodeId = node.Id.Value, RequestedNodeId = node.Id.Value, NodeNamePath = node.NodeNamePath, RequestedNodeNamePath = node.NodeNamePath,
                Permission = createNodePermissionTask.Permission, Principal = createNodePermissionTask.Principal, ProjectDescription = createNodePermissionTask.ProjectDescription, EquipmentNumber = createNodePermissionTask.EquipmentNumber,
            }, createNodePermissionTask.Comment, null);
        }

        public void CommitMultipleRequestNodePermissionTasks(IList<UpdateNodePermissionTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Done);

        public void SendToRecipientMultipleRequestNodePermissionTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessRecipient);

        public void SendToSenderMultipleRequestNodePermissionTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessSender);

        public void CancelMultipleRequestNodePermissionTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Canceled);

        public void ForwardToNodeMultipleRequestNodePermissionTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, int nodeId) => Forward(updateTaskRequestDtos, nodeId);

        public void AddRecipientsMultipleRequestNodePermissionTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, true);

        public void RemoveRecipientsMultipleRequestNodePermissionTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, false);

        public void RejectMultipleRequestNodePermissionTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Rejected);

        public void CreateMflTask(CreateMflTaskRequestDto createMflTaskRequestDto)
        {
            foreach (int deviceId in createMflTaskRequestDto.DeviceIds)
            {
                foreach (NodeDto node in createMflTaskRequestDto.NodeIds.Select(WcfNodeService.Node))
                {
                    Create(new AddDeviceToMflTaskDto { TaskType = TaskTypeEnum.RequestDeviceForMfl, DeviceId = Device(deviceId), NodeId = node.Id.Value, NodeNamePath = node.NodeNamePath, RequestedNodeId = node.Id.Value, RequestedNodeNamePath = node.NodeNamePath }, createMflTaskRequestDto.Comment, null);
                }
            }
        }

        public void CommitMultipleMflTasks(IList<UpdateMflTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Done);

        public void SendToRecipientMultipleMflTasks(IList<UpdateMflTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessRecipient);

        public void SendToSenderMultipleMflTasks(IList<UpdateMflTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessSender);

        public void CancelMultipleMflTasks(IList<CancelMflTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Canceled);

        public void ForwardToNodeMultipleMflTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, int nodeId) => Forward(updateTaskRequestDtos, nodeId);

        public void AddRecipientsMultipleMflTasks(IList<UpdateMflTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, true);

        public void RemoveRecipientsMultipleMflTasks(IList<UpdateMflTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, false);

        public void RejectMultipleMflTasks(IList<RejectMflTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Rejected);

        public void CreateProjectTask(CreateProjectTaskRequestDto createProjectTaskRequestDto)
        {
            foreach (int deviceId in createProjectTaskRequestDto.DeviceIds)
            {
                foreach (NodeDto node in createProjectTaskRequestDto.NodeIds.Select(WcfNodeService.Node))
                {
                    Create(new AddDeviceToProjectTaskDto { TaskType = TaskTypeEnum.RequestDeviceForProject, DeviceId = Device(deviceId), NodeId = node.Id.Value, NodeNamePath = node.NodeNamePath, RequestedNodeId = node.Id.Value, RequestedNodeNamePath = node.NodeNamePath }, createProjectTaskRequestDto.Comment, null);
                }
            }
        }

        public void CommitMultipleProjectTasks(IList<UpdateProjectTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Done);

        public void SendToRecipientMultipleProjectTasks(IList<UpdateProjectTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessRecipient);

        public void SendToSenderMultipleProjectTasks(IList<UpdateProjectTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessSender);

        public void CancelMultipleProjectTasks(IList<CancelProjectTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Canceled);

        public void ForwardToNodeMultipleProjectTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, int nodeId) => Forward(updateTaskRequestDtos, nodeId);

        public void AddRecipientsMultipleProjectTasks(IList<UpdateProjectTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, true);

        public void RemoveRecipientsMultipleProjectTasks(IList<UpdateProjectTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, false);

        public void RejectMultipleProjectTasks(IList<RejectProjectTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Rejected);

        public void CommitMultipleQsTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Done);

        public void SendToRecipientMultipleQsTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessRecipient);

        public void SendToSenderMultipleQsTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessSender);

        public void CancelMultipleQsTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Canceled);

        public void AddRecipientsMultipleQsTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, true);

        public void RemoveRecipientsMultipleQsTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, false);

        public void RejectMultipleQsTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Rejected);

        public void CreateTokenTask(CreateTokenTaskRequestDto createTokenTaskRequestDto)
        {
            TokenDto token = Store.Get<TokenDto>(createTokenTaskRequestDto.TokenId) ?? throw Session.Fault<TokenDoesNotExistFault>();
            Create(new TokenTaskDto { TaskType = TaskTypeEnum.Token, TokenId = token.Id.Value, TokenValue = token.TokenValue }, createTokenTaskRequestDto.Comment, createTokenTaskRequestDto.RecipientIds);
        }

        public void CommitMultipleTokenTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Done);

        public void SendToRecipientMultipleTokenTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessRecipient);

        public void SendToSenderMultipleTokenTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessSender);

        public void CancelMultipleTokenTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Canceled);

        public void AddRecipientsMultipleTokenTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, true);

        public void RemoveRecipientsMultipleTokenTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, false);

        public void RejectMultipleTokenTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Rejected);

        public void CreateMultiplePartsListNotificationTasks(IList<CreatePartsListNotificationTaskRequestDto> createPartsListNotificationTaskRequestDto)
        {
            foreach (CreatePartsListNotificationTaskRequestDto request in createPartsListNotificationTaskRequestDto)
            {
                PartsListDto partsList = Store.Get<PartsListDto>(request.PartsListId) ?? throw new ArgumentException("Unknown parts list " + request.PartsListId);
                Create(new PartsListNotificationTaskDto { TaskType = TaskTypeEnum.PartsListNotification, PartsListId = partsList.Id.Value }, request.Comment, null);
            }
        }

        public void CommitMultiplePartsListNotificationTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Done);

        public void SendToRecipientMultiplePartsListNotificationTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessRecipient);

        public void SendToSenderMultiplePartsListNotificationTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessSender);

        public void CancelMultiplePartsListNotificationTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Canceled);

        public void AddRecipientsMultiplePartsListNotificationTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, true);

        public void RemoveRecipientsMultiplePartsListNotificationTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, false);

        public void RejectMultiplePartsListNotificationTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Rejected);

        public void UpdateNodeInProjectTask(int taskId, int nodeId) => SetNode(Task(taskId), WcfNodeService.Node(nodeId));

        public void UpdateNodeInMflTask(int taskId, int nodeId) => SetNode(Task(taskId), WcfNodeService.Node(nodeId));

        public void CreateInquiryTask(CreateInquiryTaskRequestDto createInquiryTaskRequest)
        {
            TaskDto inquired = Task(createInquiryTaskRequest.InquiredTaskId);
            Create(new InquiryTaskDto { TaskType = TaskTypeEnum.InquiryTask, InquiredTaskId = inquired.Id.Value }, createInquiryTaskRequest.Comment, createInquiryTaskRequest.RecipientIds);
            AddProtocol(inquired, ProtocolEventEnum.InquiryTaskCreated, createInquiryTaskRequest.Comment, true);
        }

        public void CommitMultipleInquiryTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Done);

        public void SendToRecipientMultipleInquiryTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessRecipient);

        public void SendToSenderMultipleInquiryTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.InProcessSender);

        public void CancelMultipleInquiryTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Canceled);

        public void AddRecipientsMultipleInquiryTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, true);

        public void RemoveRecipientsMultipleInquiryTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds) => Recipients(updateTaskRequestDtos, recipientIds, false);

        internal static IEnumerable<TaskDto> OpenTasksOf(Account account)
        {
            return Store.All<TaskDto>().Where(t => IsOpen(t) && (t.TaskStatus == TaskStatusEnum.InProcessSender ? t.SenderUser?.Id == account.User.Id : t.Recipients != null && t.Recipients.Any(r => r.User?.Id == account.User.Id)));
        }

        private static bool IsOpen(TaskDto task) => task.TaskStatus == TaskStatusEnum.InProcessRecipient || task.TaskStatus == TaskStatusEnum.InProcessSender || task.TaskStatus == TaskStatusEnum.Waiting;

        private static readonly Dictionary<int, List<TaskCommentDto>> Protocols = new Dictionary<int, List<TaskCommentDto>>();

        private static List<TaskCommentDto> Protocol(int taskId) => Protocols.TryGetValue(taskId, out var entries) ? entries : Protocols[taskId] = new List<TaskCommentDto>();

        private static TaskDto Task(int id) => Store.Get<TaskDto>(id) ?? throw new ArgumentException("Unknown task " + id);

        private static int Device(int id) => (Store.Get<DeviceDto>(id) ?? throw new ArgumentException("Unknown device " + id)).Id.Value;

        private static IEnumerable<TaskDto> Mine()
        {
            int? me = Session.Current.User.Id;
            return Store.All<TaskDto>().Where(t => t.SenderUser?.Id == me || (t.Recipients != null && t.Recipients.Any(r => r.User?.Id == me)));
        }

        /// <summary>Who a new task goes to when its sender names no one: for a node, those who may approve devices there; else those the global function names.</summary>
        private static IEnumerable<Account> Responsible(TaskDto task)
        {
            if (Store.ValueOf(task, "RequestedNodeId") is int nodeId)
            {
                return Store.Accounts.Where(a => WcfPermissionService.NodeFunctionsOf(a, nodeId).Contains(NodePermissionFunctionEnum.AddNodeDeviceLink));
            }

            GlobalPermissionFunctionEnum function = task is RequestManufacturerTaskDto ? GlobalPermissionFunctionEnum.RecipientForNewManufacturerTask
                : task is QsCheckTaskDto ? GlobalPermissionFunctionEnum.RecipientForQsTask : GlobalPermissionFunctionEnum.RecipientForNewDeviceTask;
            return Store.Accounts.Where(a => WcfPermissionService.GlobalOf(a).Contains(function) || WcfPermissionService.GlobalOf(a).Contains(GlobalPermissionFunctionEnum.AllUserRights));
        }

        internal static void Create(TaskDto task, string comment, IEnumerable<int> recipientIds)
        {
            List<UserDto> recipients = recipientIds != null && recipientIds.Any()
                ? recipientIds.Select(id => WcfUserService.AccountOf(id).User).ToList()
                : Responsible(task).Where(a => !a.User.IsDeactivated && a.User.Id != Session.Current.User.Id).Select(a => a.User).ToList();
            if (recipients.Count == 0)
            {
                throw task is RequestManufacturerTaskDto ? (Exception)Session.Fault<NoPersonsResponsibleForManufacturersAreFoundFault>()
                    : Store.ValueOf(task, "RequestedNodeId") != null ? Session.Fault<NoPersonsResponsibleForNodeAreFoundFault>() : Session.Fault<NoPersonsResponsibleForDeviceAreFoundFault>();
            }
            task.SenderUser = Session.Current.User;
            task.Recipients = recipients.Select((u, i) => new TaskRecipientDto { User = u, IsDefault = i == 0 }).ToList();
            task.TaskStatus = TaskStatusEnum.InProcessRecipient;
            task.TaskCreationOrigin = TaskCreationOriginEnum.User;
            task.Comment = comment;
            task.DateCreated = task.DateUpdated = DateTime.Now;
            task.IsUnread = true;
            AddProtocol(Store.Save(task), ProtocolEventEnum.TaskCreated, comment, true);
        }

        private static void AddProtocol(TaskDto task, ProtocolEventEnum protocolEvent, string text, bool automatically)
        {
            Protocol(task.Id.Value).Add(new TaskCommentDto { Id = Store.NextId(), Text = text, ProtocolEvent = protocolEvent, TaskStatus = task.TaskStatus, UserCreated = Session.Current.User, DateCreated = DateTime.Now, IsCreatedAutomatically = automatically });
            task.DateUpdated = DateTime.Now;
        }

        private static void Update<T>(IEnumerable<T> requests, TaskStatusEnum status) where T : UpdateTaskRequestDto
        {
            foreach (T request in requests)
            {
                TaskDto task = Task(request.TaskId);
                if (!IsOpen(task))
                {
                    throw new InvalidOperationException("Task " + task.Id + " is already closed.");
                }

                task.TaskStatus = status;
                task.IsUnread = true;
                if (status == TaskStatusEnum.Done && (task is AddDeviceToMflTaskDto || task is AddDeviceToProjectTaskDto))
                {
                    // Committing an approval links the device to the node.
                    int deviceId = (int)Store.ValueOf(task, "DeviceId"), nodeId = (int)Store.ValueOf(task, "NodeId");
                    if (!Store.Where<NodeDeviceLinkDto>(("DeviceId", deviceId), ("NodeId", nodeId)).Any())
                    {
                        Store.Save(new NodeDeviceLinkDto { DeviceId = deviceId, NodeId = nodeId, LinkType = NodeDeviceLinkTypeEnum.MflLink });
                    }
                }

                AddProtocol(task, ProtocolEventEnum.StatusChanged, request.ProtocolEntryToAdd, string.IsNullOrEmpty(request.ProtocolEntryToAdd));
            }
        }

        private static void Recipients<T>(IEnumerable<T> requests, IEnumerable<int> recipientIds, bool add) where T : UpdateTaskRequestDto
        {
            foreach (T request in requests)
            {
                TaskDto task = Task(request.TaskId);
                var recipients = task.Recipients.Where(r => add || !recipientIds.Contains(r.User.Id.Value)).ToList();
                recipients.AddRange(add ? recipientIds.Where(id => recipients.All(r => r.User.Id != id)).Select(id => new TaskRecipientDto { User = WcfUserService.AccountOf(id).User }) : new TaskRecipientDto[0]);
                task.Recipients = recipients;
                AddProtocol(task, add ? ProtocolEventEnum.RecipientAdded : ProtocolEventEnum.RecipientRemoved, request.ProtocolEntryToAdd, true);
            }
        }

        private static void Forward<T>(IEnumerable<T> requests, int nodeId) where T : UpdateTaskRequestDto
        {
            NodeDto node = WcfNodeService.Node(nodeId);
            foreach (T request in requests)
            {
                SetNode(Task(request.TaskId), node);
                AddProtocol(Task(request.TaskId), ProtocolEventEnum.ForwardedToNode, request.ProtocolEntryToAdd, true);
            }
        }

        private static void SetNode(TaskDto task, NodeDto node)
        {
            foreach (var property in task.GetType().GetProperties().Where(p => p.Name == "NodeId" || p.Name == "RequestedNodeId"))
            {
                property.SetValue(task, node.Id.Value);
            }

            foreach (var property in task.GetType().GetProperties().Where(p => p.Name == "NodeNamePath" || p.Name == "RequestedNodeNamePath"))
            {
                property.SetValue(task, node.NodeNamePath);
            }
        }

        private static TaskDto WithFunctions(TaskDto task)
        {
            int? me = Session.Current.User.Id;
            bool recipient = task.TaskStatus == TaskStatusEnum.InProcessRecipient && task.Recipients.Any(r => r.User?.Id == me);
            bool sender = task.SenderUser?.Id == me && IsOpen(task);
            var functions = new List<AllowedTaskFunctionEnum> { AllowedTaskFunctionEnum.IsUpdatingCommentAllowed, AllowedTaskFunctionEnum.IsAddingInquiryTaskAllowed };
            if (recipient)
            {
                functions.AddRange(new[] { AllowedTaskFunctionEnum.IsCommittingAllowed, AllowedTaskFunctionEnum.IsRejectingAllowed, AllowedTaskFunctionEnum.IsSendingToSenderAllowed, AllowedTaskFunctionEnum.IsAddingRecipientsAllowed, AllowedTaskFunctionEnum.IsRemovingRecipientsAllowed, AllowedTaskFunctionEnum.IsForwardingToNodeAllowed, AllowedTaskFunctionEnum.IsUpdatingNodeAllowed, AllowedTaskFunctionEnum.IsUpdatingDataAllowed });
            }

            if (sender)
            {
                functions.AddRange(new[] { AllowedTaskFunctionEnum.IsCancelingAllowed, AllowedTaskFunctionEnum.IsSendingToRecipientAllowed });
            }

            task.AllowedTaskFunctions = functions;
            return task;
        }

        public void CloseMultipleQsTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos) => Update(updateTaskRequestDtos, TaskStatusEnum.Done);

        public IList<TaskDto> GetFilteredTasks(TaskFilterRequestDto taskFilterRequest)
        {
            int? me = Session.Current.User.Id;
            Func<IList<TaskStatusEnum>, TaskStatusEnum, bool> any = (statuses, status) => statuses == null || statuses.Count == 0 || statuses.Contains(status);
            IEnumerable<TaskDto> tasks = Mine();
            switch (taskFilterRequest)
            {
                case DefaultTaskFilterRequestDto filter:
                    tasks = tasks.Where(t => (t.Recipients.Any(r => r.User?.Id == me) && any(filter.RecipientTaskStatus, t.TaskStatus)) || (t.SenderUser?.Id == me && any(filter.SenderTaskStatus, t.TaskStatus)));
                    break;
                case NodeTaskFilterRequestDto filter:
                    var nodeIds = new[] { filter.NodeId }.Concat(WcfNodeService.Descendants(filter.NodeId).Select(n => n.Id.Value)).ToList();
                    tasks = Store.All<TaskDto>().Where(t => any(filter.TaskStatus, t.TaskStatus) && new[] { Store.ValueOf(t, "NodeId"), Store.ValueOf(t, "RequestedNodeId") }.OfType<int>().Any(nodeIds.Contains));
                    break;
            }

            return tasks.Where(t => (taskFilterRequest.TaskTypes == null || taskFilterRequest.TaskTypes.Count == 0 || taskFilterRequest.TaskTypes.Contains(t.TaskType))
                && (taskFilterRequest.TaskReadStates == null || taskFilterRequest.TaskReadStates.Count == 0 || taskFilterRequest.TaskReadStates.Contains(t.IsUnread ? TaskReadStateEnum.Unread : TaskReadStateEnum.Read)))
                .Select(WithFunctions).ToList();
        }
    }
}
