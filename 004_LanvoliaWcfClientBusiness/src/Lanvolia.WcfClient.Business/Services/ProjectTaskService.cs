/*
 * Turns client task entities into request DTOs and sends them in batches through the injected
 * project-task access object. Most methods project each task to a DTO with its Id, usually its
 * NodeId, and a protocol entry, and materialize the list with ToList. Each then makes a single
 * access call for the whole batch. Create is the exception: it maps the entire request with
 * Mapper. A task whose Id has no value fails inside the projection, before any access call is
 * made.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;
using AutoMapper;

namespace Lanvolia.WcfClient.Business.Services
{
    public class ProjectTaskService : ServiceBase, IProjectTaskService
    {
        private readonly IProjectTaskServiceAccess _projectTaskServiceAccess;
        public ProjectTaskService(IProjectTaskServiceAccess projectTaskServiceAccess)
        {
            _projectTaskServiceAccess = projectTaskServiceAccess;
        }

        public void CreateProjectTask(CreateProjectTaskRequest request)
        {
            // The whole create request is mapped to its DTO in one step and sent without further
            // checks.
            _projectTaskServiceAccess.CreateProjectTask(Mapper.Map<CreateProjectTaskRequest, CreateProjectTaskRequestDto>(request));
        }

        public void CommitProjectTask(IEnumerable<AddDeviceToProjectTask> tasks)
        {
            // ToList runs the projection here, so a task whose Id has no value throws before
            // CommitMultipleProjectTasks is reached. ProtocolEntryToAdd is copied as is, so a null
            // entry stays null. The other batch methods here replace null or empty with
            // string.Empty.
            var requests = tasks.Select(task => new UpdateProjectTaskRequestDto
            {
                TaskId = task.Id.Value,
                NodeId = task.NodeId,
                ProtocolEntryToAdd = task.ProtocolEntryToAdd
            }).ToList();

            _projectTaskServiceAccess.CommitMultipleProjectTasks(requests);
        }

        public void ForwardMultipleProjectTasks(IEnumerable<AddDeviceToProjectTask> tasks, int nodeId)
        {
            // UpdateTaskRequestDto carries no NodeId. The destination goes as the separate nodeId
            // argument, which is shared by every task in the batch. A null or empty protocol entry
            // is sent as string.Empty.
            var requests = tasks.Select(task => new UpdateTaskRequestDto
            {
                TaskId = task.Id.Value,
                ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
            }).ToList();

            _projectTaskServiceAccess.ForwardMultipleProjectTasks(requests, nodeId);
        }

        public void CancelMultipleProjectTasks(IEnumerable<AddDeviceToProjectTask> tasks, bool enforceDeleteTemporaryDevice)
        {
            // The single enforceDeleteTemporaryDevice flag is copied onto every request, so the
            // whole batch is cancelled with the same setting.
            var requests = tasks.Select(task => new CancelProjectTaskRequestDto
            {
                TaskId = task.Id.Value,
                NodeId = task.NodeId,
                ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd,
                EnforceDeleteTemporaryDevice = enforceDeleteTemporaryDevice
            }).ToList();

            _projectTaskServiceAccess.CancelMultipleProjectTasks(requests);
        }

        public void RejectMultipleProjectTasks(IEnumerable<AddDeviceToProjectTask> tasks, bool enforceDeleteTemporaryDevice)
        {
            // Built the same way as the cancel batch, with the flag applied to every task, but
            // sent to the reject call.
            var requests = tasks.Select(task => new RejectProjectTaskRequestDto
            {
                TaskId = task.Id.Value,
                NodeId = task.NodeId,
                ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd,
                EnforceDeleteTemporaryDevice = enforceDeleteTemporaryDevice
            }).ToList();

            _projectTaskServiceAccess.RejectMultipleProjectTasks(requests);
        }

        public void AddRecipientsMultilpleProjectTasks(List<AddDeviceToProjectTask> tasks, List<int> recipientIds)
        {
            // The requests and the one recipientIds list travel in a single call, so every task in
            // the batch gets the same recipients.
            var requests = tasks.Select(task => new UpdateProjectTaskRequestDto
            {
                TaskId = task.Id.Value,
                NodeId = task.NodeId,
                ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
            }).ToList();

            _projectTaskServiceAccess.AddRecipientsMultilpleRequestProjectApproval(requests, recipientIds);
        }

        public void SendMultipleProjectTasksToSender(List<AddDeviceToProjectTask> tasks)
        {
            // This request list is identical to the one built for the recipient send; the two
            // methods differ only in the access call.
            var requests = tasks.Select(task => new UpdateProjectTaskRequestDto
            {
                TaskId = task.Id.Value,
                NodeId = task.NodeId,
                ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
            }).ToList();

            _projectTaskServiceAccess.SendMultipleProjectTasksToSender(requests);
        }

        public void SendMultipleProjectTasksToRecipient(List<AddDeviceToProjectTask> tasks)
        {
            var requests = tasks.Select(task => new UpdateProjectTaskRequestDto
            {
                TaskId = task.Id.Value,
                NodeId = task.NodeId,
                ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
            }).ToList();

            _projectTaskServiceAccess.SendMultipleProjectTasksToRecipient(requests);
        }

        public void UpdateNodeInProjectTask(int taskId, int nodeId)
        {
            // A single task is moved by id with no DTO and no protocol entry.
            _projectTaskServiceAccess.UpdateNodeInProjectTask(taskId, nodeId);
        }

        public void RemoveRecipientsMultipleProjectTasks(List<Task> tasks, List<int> recipientIds)
        {
            // Takes plain Task objects and sets no NodeId, only the id and the normalized entry.
            // The same recipientIds are removed for all tasks in one call.
            var requests = tasks.Select(task => new UpdateProjectTaskRequestDto
            {
                TaskId = task.Id.Value,
                ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
            }).ToList();

            _projectTaskServiceAccess.RemoveRecipientsMultipleProjectTasks(requests, recipientIds);
        }
    }
}
