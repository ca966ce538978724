/*
 * Builds DTO batches for MFL tasks and forwards each batch in one call to an injected MFL service
 * access object. Batches are built eagerly with Select and ToList, so the input is enumerated
 * once, and a task without an Id fails the operation before the call. Most batch operations also
 * carry each task's NodeId, and cancel and reject stamp one caller-chosen
 * enforceDeleteTemporaryDevice flag onto every item. Forwarding and recipient removal send no
 * per-task NodeId; forwarding passes a single node id for the whole batch instead.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;

namespace Lanvolia.WcfClient.Business.Services
{
    public class MflTaskService : ServiceBase, IMflTaskService
    {
        /// <summary>
        /// The only dependency; every operation goes through this one readonly access object.
        /// </summary>
        private readonly IMflTaskServiceAccess _mflTaskServiceAccess;

        public MflTaskService(IMflTaskServiceAccess mflTaskServiceAccess)
        {
            _mflTaskServiceAccess = mflTaskServiceAccess;
        }

        public void CreateMflTask(CreateMflTaskRequest request)
        {
            // AutoMapper must have a map configured from CreateMflTaskRequest to
            // CreateMflTaskRequestDto; the result is sent unchanged.
            var mflTask = Mapper.Map<CreateMflTaskRequest, CreateMflTaskRequestDto>(request);
            _mflTaskServiceAccess.CreateMflTask(mflTask);
        }

        /// <summary>
        /// The protocol entry is copied as is here, so null stays null, while the other batch
        /// methods replace it with an empty string. ToList forces the projection to run before the
        /// access call.
        /// </summary>
        public void CommitMultipleMflTasks(IEnumerable<AddDeviceToMflTask> tasks)
        {
            List<UpdateMflTaskRequestDto> updateTasks = tasks.Select(task => new UpdateMflTaskRequestDto
            {
                TaskId = task.Id.Value,
                ProtocolEntryToAdd = task.ProtocolEntryToAdd,
                NodeId = task.NodeId
            }).ToList();

            _mflTaskServiceAccess.CommitMultipleMflTasks(updateTasks);
        }

        /// <summary>
        /// nodeId applies to the whole batch; the tasks' own NodeId values are not read, and plain
        /// UpdateTaskRequestDto items are sent.
        /// </summary>
        public void ForwardMultipleMflTasks(IEnumerable<AddDeviceToMflTask> tasks, int nodeId)
        {
            List<UpdateTaskRequestDto> updateTasks = tasks.Select(task => new UpdateTaskRequestDto
            {
                TaskId = task.Id.Value,
                ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
            }).ToList();

            _mflTaskServiceAccess.ForwardMultipleMflTasks(updateTasks, nodeId);
        }

        /// <summary>
        /// The flag is a per-call choice copied to every DTO, so one batch cannot mix tasks with
        /// and without enforced deletion of a temporary device.
        /// </summary>
        public void CancelMultipleMflTasks(IEnumerable<AddDeviceToMflTask> tasks, bool enforceDeleteTemporaryDevice)
        {
            List<CancelMflTaskRequestDto> updateTasks = tasks.Select(task => new CancelMflTaskRequestDto
            {
                TaskId = task.Id.Value,
                ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd,
                NodeId = task.NodeId,
                EnforceDeleteTemporaryDevice = enforceDeleteTemporaryDevice
            }).ToList();

            _mflTaskServiceAccess.CancelMultipleMflTasks(updateTasks);
        }

        /// <summary>
        /// Builds the same fields as cancel, but as RejectMflTaskRequestDto items sent through the
        /// reject method of the access object.
        /// </summary>
        public void RejectMultipleMflTasks(IEnumerable<AddDeviceToMflTask> tasks, bool enforceDeleteTemporaryDevice)
        {
            List<RejectMflTaskRequestDto> rejectTasks = tasks.Select(task => new RejectMflTaskRequestDto
            {
                TaskId = task.Id.Value,
                ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd,
                NodeId = task.NodeId,
                EnforceDeleteTemporaryDevice = enforceDeleteTemporaryDevice
            }).ToList();

            _mflTaskServiceAccess.RejectMultipleMflTasks(rejectTasks);
        }

        /// <summary>
        /// Recipient ids are passed through unchanged alongside the task DTOs, and the same id list
        /// applies to every task in the batch.
        /// </summary>
        public void AddRecipientsMultipleMflTasks(List<AddDeviceToMflTask> tasks, List<int> recipientIds)
        {
            List<UpdateMflTaskRequestDto> updateTasks = tasks.Select(task => new UpdateMflTaskRequestDto
            {
                TaskId = task.Id.Value,
                ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd,
                NodeId = task.NodeId
            }).ToList();

            _mflTaskServiceAccess.AddRecipientsMultilpleRequestDeviceTasks(updateTasks, recipientIds);
        }

        /// <summary>
        /// The MFL send methods call the device-task send operations on the MFL access object,
        /// passing UpdateMflTaskRequestDto items that include NodeId.
        /// </summary>
        public void SendMultipleMflTasksToSender(List<AddDeviceToMflTask> tasks)
        {
            List<UpdateMflTaskRequestDto> updateTasks = tasks.Select(task => new UpdateMflTaskRequestDto
            {
                TaskId = task.Id.Value,
                ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd,
                NodeId = task.NodeId
            }).ToList();

            _mflTaskServiceAccess.SendMultipleDeviceTasksToSender(updateTasks);
        }

        /// <summary>
        /// Identical to the sender variant except for the access method called.
        /// </summary>
        public void SendMultipleMflTasksToRecipient(List<AddDeviceToMflTask> tasks)
        {
            List<UpdateMflTaskRequestDto> updateTasks = tasks.Select(task => new UpdateMflTaskRequestDto
            {
                TaskId = task.Id.Value,
                ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd,
                NodeId = task.NodeId
            }).ToList();

            _mflTaskServiceAccess.SendMultipleDeviceTasksToRecipient(updateTasks);
        }

        /// <summary>
        /// Single-task pass-through with no DTO: the task id and the new node id go straight to the
        /// access object.
        /// </summary>
        public void UpdateNodeInMflTasks(int taskId, int nodeId)
        {
            _mflTaskServiceAccess.UpdateNodeInMflTask(taskId, nodeId);
        }

        /// <summary>
        /// Takes general Task entities rather than AddDeviceToMflTask, so no node is available and
        /// the DTO's NodeId is not set.
        /// </summary>
        public void RemoveRecipientsMultipleMflTasks(List<Lanvolia.WcfClient.Common.Entities.Tasks.Task> tasks,
            List<int> recipientIds)
        {
            var updateTasks = tasks.Select(task => new UpdateMflTaskRequestDto
            {
                TaskId = task.Id.Value,
                ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd,
            }).ToList();

            _mflTaskServiceAccess.RemoveRecipientsMultipleMflTasks(updateTasks, recipientIds);
        }
    }
}
