/*
 * Turns token-task entities into update requests and hands them to the token-task access layer to
 * commit, forward, cancel, reject, send or remove recipients. Task creation instead maps one
 * request with AutoMapper. Each bulk method builds one UpdateTaskRequestDto per task, carrying
 * only the task id and the protocol entry to add. It then makes a single access call with the
 * whole list. Forwarding and recipient removal also pass a list of recipient ids.
 */
using System.Collections.Generic;
using AutoMapper;
using Lanvolia.WcfClient.Business.Extensions;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Responses;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.Business.Services
{
    public class TokenTaskService : ServiceBase, ITokenTaskService
    {
        private readonly ITokenTaskServiceAccess _tokenTaskServiceAccess;

        public TokenTaskService(ITokenTaskServiceAccess tokenTaskServiceAccess)
        {
            _tokenTaskServiceAccess = tokenTaskServiceAccess;
        }

        public void CreateTokenTask(CreateTokenTaskRequest request)
        {
            // The create request needs a configured CreateTokenTaskRequest to
            // CreateTokenTaskRequestDto map.
            var requestDto = Mapper.Map<CreateTokenTaskRequest, CreateTokenTaskRequestDto>(request);
            _tokenTaskServiceAccess.CreateTokenTask(requestDto);
        }

        /// <summary>
        /// The protocol entry is copied as is here, so null stays null. The other bulk methods turn
        /// a null or empty entry into an empty string.
        /// </summary>
        public void CommitMultipleTokenTasks(IEnumerable<TokenTask> tasks)
        {
            var updateRequests = new List<UpdateTaskRequestDto>();
            // Id.Value throws if a task has no id, before any request is sent. An empty sequence
            // still makes one access call with an empty list.
            foreach (var task in tasks)
            {
                var updateRequest = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = task.ProtocolEntryToAdd
                };

                updateRequests.Add(updateRequest);
            }

            // One access call covers the whole batch.
            _tokenTaskServiceAccess.CommitMultipleTokenTasks(updateRequests);
        }

        /// <summary>
        /// Requests are built as in the other bulk methods, and recipientIds is passed to the
        /// access layer unchanged.
        /// </summary>
        public void ForwardMultipleTokenTasks(IEnumerable<Task> tasks, List<int> recipientIds)
        {
            IList<UpdateTaskRequestDto> updateRequests = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                // A null or empty entry becomes string.Empty, so the access layer never receives
                // null from here. For example, null becomes "" while "checked" stays "checked".
                var updateRequest = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };

                updateRequests.Add(updateRequest);
            }

            _tokenTaskServiceAccess.ForwardMultipleTokenTasks(updateRequests, recipientIds);
        }

        /// <summary>
        /// Cancels the whole batch in one access call, with the same request shape as forwarding.
        /// </summary>
        public void CancelMultipleTokenTasks(IEnumerable<Task> tasks)
        {
            IList<UpdateTaskRequestDto> updateRequests = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                var updateRequest = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };

                updateRequests.Add(updateRequest);
            }

            _tokenTaskServiceAccess.CancelMultipleTokenTasks(updateRequests);
        }
        
        /// <summary>
        /// Rejects the whole batch in one access call, with the same request shape as cancelling.
        /// </summary>
        public void RejectMultipleTokenTasks(IEnumerable<Task> tasks)
        {
            IList<UpdateTaskRequestDto> updateRequests = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                var updateRequest = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };

                updateRequests.Add(updateRequest);
            }

            _tokenTaskServiceAccess.RejectMultipleTokenTasks(updateRequests);
        }

        /// <summary>
        /// This method takes a List rather than any IEnumerable but builds its requests the same
        /// way.
        /// </summary>
        public void SendMultipleTokenTasksToSender(List<Task> tasks)
        {
            IList<UpdateTaskRequestDto> updateRequests = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                var updateRequest = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };

                updateRequests.Add(updateRequest);
            }

            _tokenTaskServiceAccess.SendMultipleTokenTasksToSender(updateRequests);
        }

        /// <summary>
        /// This mirrors sending to the sender, differing only in the access method called.
        /// </summary>
        public void SendMultipleTokenTasksToRecipient(List<Task> tasks)
        {
            IList<UpdateTaskRequestDto> updateRequests = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                var updateRequest = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };

                updateRequests.Add(updateRequest);
            }

            _tokenTaskServiceAccess.SendMultipleTokenTasksToRecipient(updateRequests);
        }

        /// <summary>
        /// recipientIds travels beside the batch, since the requests themselves carry no recipient
        /// data.
        /// </summary>
        public void RemoveRecipientsMultipleTokenTasks(List<Task> tasks, List<int> recipientIds)
        {
            IList<UpdateTaskRequestDto> updateRequests = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                var updateRequest = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };

                updateRequests.Add(updateRequest);
            }

            _tokenTaskServiceAccess.RemoveRecipientsMultipleTokenTasks(updateRequests, recipientIds);
        }
    }
}
