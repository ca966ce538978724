/*
 * Builds request DTOs for request-device tasks and passes each batch in a single call to the
 * injected IRequestDeviceTaskServiceAccess. The batches cover committing, adding or removing
 * recipients, sending to the sender or the recipient, and cancelling or rejecting, and one task
 * can also be created. Creation is the only path that maps with AutoMapper; the rest fill DTOs by
 * hand from the task id and protocol entry. Cancel and reject use their own DTO types carrying the
 * EnforceDeleteTemporaryDevice flag. Each list is built completely before the service call, so a
 * failure reading a task id stops the batch.
 */
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;
using System.Collections.Generic;
using Task = Lanvolia.WcfClient.Common.Entities.Tasks.Task;

namespace Lanvolia.WcfClient.Business.Services
{
    public class RequestDeviceTaskService : ServiceBase, IRequestDeviceTaskService
    {
        private readonly IRequestDeviceTaskServiceAccess _requestDeviceTaskServiceAccess;

        public RequestDeviceTaskService(IRequestDeviceTaskServiceAccess requestDeviceTaskServiceAccess)
        {
            _requestDeviceTaskServiceAccess = requestDeviceTaskServiceAccess;
        }

        public void CreateRequestDeviceTask(CreateNewDeviceTaskRequest request)
        {
            // The request entity is converted by the AutoMapper configuration, and nothing is
            // returned, so creation gives the caller no id or task back.
            var createRequestDeviceTaskRequest = Mapper.Map<CreateNewDeviceTaskRequest, CreateRequestDeviceTaskRequestDto>(request);
            _requestDeviceTaskServiceAccess.CreateRequestDeviceTask(createRequestDeviceTaskRequest);
        }

        public void CommitMultipleRequestDeviceTasks(IEnumerable<RequestDeviceTask> tasks)
        {
            var updateRequestDeviceTaskRequestDtos = new List<UpdateRequestDeviceTaskRequestDto>();
            foreach (var requestDeviceTask in tasks)
            {
                // Commit fills UpdateRequestDeviceTaskRequestDto with ProtocolEntryToAdd
                // unchanged, so a null entry is sent as null. The methods below turn null or empty
                // into string.Empty and use the generic UpdateTaskRequestDto.
                var updateRequestDeviceTaskRequestDto = new UpdateRequestDeviceTaskRequestDto
                {
                    TaskId = requestDeviceTask.Id.Value,
                    ProtocolEntryToAdd = requestDeviceTask.ProtocolEntryToAdd
                };

                updateRequestDeviceTaskRequestDtos.Add(updateRequestDeviceTaskRequestDto);
            }

            _requestDeviceTaskServiceAccess.CommitMultipleRequestDeviceTasks(updateRequestDeviceTaskRequestDtos);
        }

        public void AddRecipientsMultilpleRequestDeviceTasks(IEnumerable<Task> tasks, List<int> recipientIds)
        {
            IList<UpdateTaskRequestDto> updateTaskRequestDtos = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                // Per task only the id and the protocol entry are sent, while recipientIds travels
                // once beside all requests; tasks 10 and 11 with recipients [4] send two requests
                // and the single list [4].
                var request = new UpdateTaskRequestDto {TaskId = task.Id.Value, ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd};
                updateTaskRequestDtos.Add(request);
            }

            _requestDeviceTaskServiceAccess.AddRecipientsMultilpleRequestDeviceTasks(updateTaskRequestDtos, recipientIds);
        }

        public void SendMultipleRequestDeviceTasksToSender(List<Task> tasks)
        {
            IList<UpdateTaskRequestDto> updateRequestDeviceTaskRequestDtos = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                // The sender and recipient variants build identical requests and differ only in
                // which access method receives them.
                var request = new UpdateTaskRequestDto {TaskId = task.Id.Value, ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd};
                updateRequestDeviceTaskRequestDtos.Add(request);
            }

            _requestDeviceTaskServiceAccess.SendMultipleRequestDeviceTasksToSender(updateRequestDeviceTaskRequestDtos);
        }

        public void SendMultipleRequestDeviceTasksToRecipient(List<Task> tasks)
        {
            IList<UpdateTaskRequestDto> updateRequestDeviceTaskRequestDtos = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                var request = new UpdateTaskRequestDto {TaskId = task.Id.Value, ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd};
                updateRequestDeviceTaskRequestDtos.Add(request);
            }

            _requestDeviceTaskServiceAccess.SendMultipleRequestDeviceTasksToRecipient(updateRequestDeviceTaskRequestDtos);
        }

        public void RemoveRecipientsMultipleRequestDeviceTasks(List<Task> tasks, List<int> recipientIds)
        {
            IList<UpdateTaskRequestDto> updateTaskRequestDtos = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                // As with adding, the recipient ids are forwarded as given, without any check
                // against the tasks.
                var request = new UpdateTaskRequestDto {TaskId = task.Id.Value, ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd};
                updateTaskRequestDtos.Add(request);
            }

            _requestDeviceTaskServiceAccess.RemoveRecipientsMultipleRequestDeviceTasks(updateTaskRequestDtos, recipientIds);
        }

        public void CancelMultipleRequestDeviceTasks(IEnumerable<Task> tasks, bool enforceDeleteTemporaryDevice)
        {
            IList<CancelRequestDeviceTaskRequestDto> cancelRequestDeviceTaskRequestDtos = new List<CancelRequestDeviceTaskRequestDto>();
            foreach (var task in tasks)
            {
                // The single enforceDeleteTemporaryDevice argument is copied into every request,
                // so one call cannot mix tasks that should and should not enforce the deletion.
                var request = new CancelRequestDeviceTaskRequestDto {TaskId = task.Id.Value, ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd, EnforceDeleteTemporaryDevice = enforceDeleteTemporaryDevice};
                cancelRequestDeviceTaskRequestDtos.Add(request);
            }

            _requestDeviceTaskServiceAccess.CancelMultipleRequestDeviceTasks(cancelRequestDeviceTaskRequestDtos);
        }

        public void RejectMultipleRequestDeviceTasks(IEnumerable<Task> tasks, bool enforceDeleteTemporaryDevice)
        {
            IList<RejectRequestDeviceTaskRequestDto> rejectRequestDeviceTaskRequestDtos = new List<RejectRequestDeviceTaskRequestDto>();
            foreach (var task in tasks)
            {
                // Rejection mirrors cancellation field for field, but uses
                // RejectRequestDeviceTaskRequestDto and the reject access method.
                var request = new RejectRequestDeviceTaskRequestDto {TaskId = task.Id.Value, ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd, EnforceDeleteTemporaryDevice = enforceDeleteTemporaryDevice};
                rejectRequestDeviceTaskRequestDtos.Add(request);
            }

            _requestDeviceTaskServiceAccess.RejectMultipleRequestDeviceTasks(rejectRequestDeviceTaskRequestDtos);
        }
    }
}
