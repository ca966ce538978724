/*
 * Builds request DTOs for node-permission request tasks and sends them through the injected access
 * object, the only state the class keeps. Commit checks the single task's Id, then maps the chosen
 * permission functions to their DTO enum. It sends the result as a one-element batch. Create maps
 * the whole request in one step. Every batch method follows one pattern: each task becomes an
 * UpdateTaskRequestDto with its Id and a protocol entry, where null or empty becomes string.Empty.
 * A single access call then carries the list, plus a node id or recipient ids where needed.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfClient.Business.Services
{
    public class RequestNodePermissionTaskService : ServiceBase, IRequestNodePermissionTaskService
    {
        private readonly IRequestNodePermissionTaskServiceAccess _requestNodePermissionTaskServiceAccess;
        public RequestNodePermissionTaskService(IRequestNodePermissionTaskServiceAccess requestNodePermissionTaskServiceAccess)
        {
            _requestNodePermissionTaskServiceAccess = requestNodePermissionTaskServiceAccess;
        }

        public void CommitRequestNodePermissionsTask(RequestNodePermissionTask task, List<NodePermissionFunction> permissions)
        {
            // Checked up front so a task without an Id fails with an ArgumentException naming the
            // cause, instead of an InvalidOperationException from task.Id.Value below.
            if (!task.Id.HasValue)
            {
                throw new ArgumentException("Task has no Id");
            }
            // Permissions are mapped from an IList of NodePermissionFunction to an IList of
            // NodePermissionFunctionEnum. The protocol entry is copied as is, so null stays null
            // here, unlike the batch methods below.
            var request = new UpdateNodePermissionTaskRequestDto
            {
                NodePermissionFunctions = Mapper.Map<IList<NodePermissionFunction>, IList<NodePermissionFunctionEnum>>(permissions),
                ProtocolEntryToAdd = task.ProtocolEntryToAdd,
                NodeId = task.NodeId,
                TaskId = task.Id.Value,
            };
  
            // The batch commit call is used with a one-element list, so a single commit goes
            // through the same path as a multi-task one.
            _requestNodePermissionTaskServiceAccess.CommitMultipleRequestNodePermissionTasks(new List<UpdateNodePermissionTaskRequestDto> { request });
        }

        public void CreateRequestNodePermissionTask(CreateNodePermissionTaskRequest task)
        {
            // The request entity is mapped whole to its DTO; no fields are checked or filled here.
            var dto = Mapper.Map<CreateNodePermissionTaskRequest, CreateNodePermissionTaskRequestDto>(task);
            _requestNodePermissionTaskServiceAccess.CreateRequestNodePermissionTask(dto);
        }

        public void ForwardMultipleRequestNodePermissionTasks(IEnumerable<Task> tasks, int nodeId)
        {
            // All requests are collected before the access call. If any task's Id has no value,
            // .Value throws inside the loop and nothing from the batch is sent. The nodeId target
            // is passed once for all tasks.
            IList<UpdateTaskRequestDto> requests = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                var request = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };
                requests.Add(request);
            }

            _requestNodePermissionTaskServiceAccess.ForwardMultipleRequestNodePermissionTasks(requests, nodeId);
        }

        public void CancelMultipleRequestNodePermissionTasks(IEnumerable<Task> tasks)
        {
            // Unlike the project-task cancel, no NodeId and no delete flag are set. Each request
            // holds only the id and the normalized entry.
            IList<UpdateTaskRequestDto> requests = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                var request = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };
                requests.Add(request);
            }

            _requestNodePermissionTaskServiceAccess.CancelMultipleRequestNodePermissionTasks(requests);
        }

        public void RejectMultipleRequestNodePermissionTasks(IEnumerable<Task> tasks)
        {
            // Same request shape as cancel; only the access call differs.
            IList<UpdateTaskRequestDto> requests = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                var request = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };
                requests.Add(request);
            }

            _requestNodePermissionTaskServiceAccess.RejectMultipleRequestNodePermissionTasks(requests);
        }

        public void AddRecipientsMultilpleRequestPermissionTasks(List<Task> tasks, List<int> recipientIds)
        {
            // The one recipientIds list is sent alongside the whole batch, so every task gets the
            // same recipients.
            IList<UpdateTaskRequestDto> requests = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                var request = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };
                requests.Add(request);
            }

            _requestNodePermissionTaskServiceAccess.AddRecipientsMultilpleRequestPermissionTasks(requests, recipientIds);
        }

        public void SendMultipleRequestNodePermissionTasksToSender(List<Task> tasks)
        {
            // This request list matches the one built for the recipient send; the two methods
            // differ only in the access call.
            IList<UpdateTaskRequestDto> requests = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                var request = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };
                requests.Add(request);
            }

            _requestNodePermissionTaskServiceAccess.SendMultipleRequestNodePermissionTasksToSender(requests);
        }

        public void SendMultipleRequestNodePermissionTasksToRecipient(List<Task> tasks)
        {
            // Same per-task conversion as the sender variant, then one call for the batch.
            IList<UpdateTaskRequestDto> requests = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                var request = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };
                requests.Add(request);
            }

            _requestNodePermissionTaskServiceAccess.SendMultipleRequestNodePermissionTasksToRecipient(requests);
        }

        public void RemoveRecipientsMultipleRequestNodePermissionTasks(List<Task> tasks, List<int> recipientIds)
        {
            // The listed recipientIds are removed from all tasks in a single access call.
            IList<UpdateTaskRequestDto> requests = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                var request = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };
                requests.Add(request);
            }

            _requestNodePermissionTaskServiceAccess.RemoveRecipientsMultipleRequestNodePermissionTasks(requests, recipientIds);
        }
    }
}
