/*
 * Turns batches of QS task entities into lists of UpdateTaskRequestDto and hands each batch to one
 * IQsTaskServiceAccess call for committing, forwarding, closing, cancelling, rejecting or removing
 * recipients. Each request carries only the task id and the protocol entry to add, and forwarding
 * and recipient removal also send a list of user ids. Every list is built completely before the
 * service is called, so an exception while reading a task's Id stops the whole batch with nothing
 * sent.
 */
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;
using System.Collections.Generic;
using System.Linq;
using Task = Lanvolia.WcfClient.Common.Entities.Tasks.Task;

namespace Lanvolia.WcfClient.Business.Services
{
    public class QsTaskService : ServiceBase, IQsTaskService
    {
        private readonly IQsTaskServiceAccess _qsTaskServiceAccess;

        public QsTaskService(IQsTaskServiceAccess qsTaskServiceAccess)
        {
            _qsTaskServiceAccess = qsTaskServiceAccess;
        }

        public void CommitMultipleQsTasks(IEnumerable<Task> tasks)
        {
            // Commit builds an UpdateTaskRequest entity and lets AutoMapper produce the DTO. It
            // passes ProtocolEntryToAdd as it is, null included, whereas the other batches here
            // replace a null or empty entry with string.Empty.
            var updateTaskRequestDtos = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                var updateTaskRequest = new UpdateTaskRequest {TaskId = task.Id.Value, ProtocolEntryToAdd = task.ProtocolEntryToAdd};
                updateTaskRequestDtos.Add(Mapper.Map<UpdateTaskRequest, UpdateTaskRequestDto>(updateTaskRequest));
            }

            _qsTaskServiceAccess.CommitMultipleQsTasks(updateTaskRequestDtos);
        }

        public void ForwardMultipleQsTasks(IEnumerable<Task> tasks, IEnumerable<User> recipients)
        {
            IList<UpdateTaskRequestDto> updateTaskRequestDtos = new List<UpdateTaskRequestDto>();
            // Recipients without an Id are dropped instead of throwing; for example, users with
            // ids 3, unset and 7 are sent as [3, 7].
            var recipientIds = recipients.Where(recipient => recipient.Id.HasValue).Select(recipient => recipient.Id.Value).ToList();

            foreach (var task in tasks)
            {
                // A null entry becomes string.Empty, so the DTO never carries null for the
                // protocol entry on this path.
                var request = new UpdateTaskRequestDto {TaskId = task.Id.Value, ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd};

                updateTaskRequestDtos.Add(request);
            }

            _qsTaskServiceAccess.ForwardMultipleQsTasks(updateTaskRequestDtos, recipientIds);
        }

        public void CloseMultipleQsTasks(IEnumerable<Task> tasks)
        {
            IList<UpdateTaskRequestDto> updateTaskRequestDtos = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                // Close, cancel and reject build identical requests and differ only in which
                // access method receives the list.
                var request = new UpdateTaskRequestDto {TaskId = task.Id.Value, ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd};
                updateTaskRequestDtos.Add(request);
            }

            _qsTaskServiceAccess.CloseMultipleQsTasks(updateTaskRequestDtos);
        }

        public void CancelMultipleQsTasks(IEnumerable<Task> tasks)
        {
            IList<UpdateTaskRequestDto> updateTaskRequestDtos = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                var request = new UpdateTaskRequestDto {TaskId = task.Id.Value, ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd};
                updateTaskRequestDtos.Add(request);
            }

            _qsTaskServiceAccess.CancelMultipleQsTasks(updateTaskRequestDtos);
        }

        public void RejectMultipleQsTasks(IEnumerable<Task> tasks)
        {
            IList<UpdateTaskRequestDto> updateTaskRequestDtos = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                var request = new UpdateTaskRequestDto {TaskId = task.Id.Value, ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd};
                updateTaskRequestDtos.Add(request);
            }

            _qsTaskServiceAccess.RejectMultipleQsTasks(updateTaskRequestDtos);
        }

        public void RemoveRecipientsMultipleQSTasks(List<Task> tasks, List<int> recipientIds)
        {
            IList<UpdateTaskRequestDto> updateTaskRequestDtos = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                var request = new UpdateTaskRequestDto {TaskId = task.Id.Value, ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd};
                updateTaskRequestDtos.Add(request);
            }

            // recipientIds is passed on unfiltered and unchanged, unlike the User list that
            // ForwardMultipleQsTasks reduces to ids.
            _qsTaskServiceAccess.RemoveRecipientsMultipleQSTasks(updateTaskRequestDtos, recipientIds);
        }
    }
}
