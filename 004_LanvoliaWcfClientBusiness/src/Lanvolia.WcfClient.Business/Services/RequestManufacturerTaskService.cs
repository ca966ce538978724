/*
 * Converts manufacturer request tasks into UpdateTaskRequestDto batches and passes each batch to
 * an injected request-manufacturer service access object in a single call. Each batch method loops
 * over the tasks, copying Id and protocol entry, then calls the access method once the list is
 * complete, so an Id without a value aborts the operation before sending. Creation instead maps a
 * request object with AutoMapper. Commit copies protocol entries unchanged, while every other
 * batch method replaces null with an empty string; forwarding also reduces recipient users to the
 * ids that are set.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.Business.Services
{
    public class RequestManufacturerTaskService : ServiceBase, IRequestManufacturerTaskService
    {
        /// <summary>
        /// Stored once by the constructor; every operation of the instance goes through this same
        /// access object.
        /// </summary>
        private readonly IRequestManufacturerTaskServiceAccess _requestManufacturerTaskServiceAccess;

        public RequestManufacturerTaskService(IRequestManufacturerTaskServiceAccess requestManufacturerTaskServiceAccess)
        {
            _requestManufacturerTaskServiceAccess = requestManufacturerTaskServiceAccess;
        }

        /// <summary>
        /// Protocol entries are passed unchanged here, keeping null as null, unlike the other batch
        /// methods. An empty input still produces one access call with an empty list.
        /// </summary>
        public void CommitMultipleRequestNewManufacturerTasks(IEnumerable<RequestManufacturerTask> tasks)
        {
            List<UpdateTaskRequestDto> updateTasks = new List<UpdateTaskRequestDto>();

            foreach (var task in tasks)
            {
                // Id.Value throws for a task without an Id; since the access call follows the
                // loop, nothing from the batch has been sent at that point.
                UpdateTaskRequestDto updateTask = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = task.ProtocolEntryToAdd
                };

                updateTasks.Add(updateTask);
            }
            _requestManufacturerTaskServiceAccess.CommitMultipleRequestManufacturerTasks(updateTasks);
        }

        public void CreateRequestManufacturerTask(CreateManufacturerTaskRequest request)
        {
            // AutoMapper needs a map from CreateManufacturerTaskRequest to
            // CreateRequestManufacturerTaskRequestDto; the mapped DTO goes to the access object as
            // is.
            var requestManufacturerTask = Mapper.Map<CreateManufacturerTaskRequest, CreateRequestManufacturerTaskRequestDto>(request);
            _requestManufacturerTaskServiceAccess.CreateRequestManufacturerTask(requestManufacturerTask);
        }

        /// <summary>
        /// The recipient id list is built once before the loop and applies to every task in the
        /// batch.
        /// </summary>
        public void ForwardMultipleRequestManufacturerTasks(IEnumerable<Common.Entities.Tasks.Task> tasks, IEnumerable<User> recipients)
        {
            IList<UpdateTaskRequestDto> updateTasks = new List<UpdateTaskRequestDto>();
            // Users whose Id has no value are skipped: Ids 5, none and 9 give [5, 9]. The HasValue
            // filter runs first, so the int cast cannot fail.
            List<int> recipientIds = recipients.Where(recipient => recipient.Id.HasValue).Select(recipient => (int)recipient.Id).ToList();

            foreach (var task in tasks)
            {
                // Null and empty protocol entries both become string.Empty before sending.
                UpdateTaskRequestDto updateTask = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };

                updateTasks.Add(updateTask);
            }

            // The call is made even when the tasks or the filtered recipient ids are empty.
            _requestManufacturerTaskServiceAccess.ForwardMultipleRequestManufacturerTasks(updateTasks, recipientIds);
        }

        /// <summary>
        /// Cancel sends only the task ids and normalized protocol entries, with no recipient
        /// information.
        /// </summary>
        public void CancelMultipleRequestManufacturerTasks(IEnumerable<Lanvolia.WcfClient.Common.Entities.Tasks.Task> tasks)
        {
            IList<UpdateTaskRequestDto> updateTasks = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                UpdateTaskRequestDto updateTask = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };

                updateTasks.Add(updateTask);
            }
            _requestManufacturerTaskServiceAccess.CancelMultipleRequestManufacturerTasks(updateTasks);
        }

        /// <summary>
        /// Reject builds exactly the same list as cancel; only the access method called differs.
        /// </summary>
        public void RejectMultipleRequestManufacturerTasks(IEnumerable<Lanvolia.WcfClient.Common.Entities.Tasks.Task> tasks)
        {
            IList<UpdateTaskRequestDto> updateTasks = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                UpdateTaskRequestDto updateTask = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };

                updateTasks.Add(updateTask);
            }
            _requestManufacturerTaskServiceAccess.RejectMultipleRequestManufacturerTasks(updateTasks);
        }
        /// <summary>
        /// Takes a List rather than any IEnumerable, so callers pass materialized tasks. The sender
        /// and recipient variants build identical DTOs and differ only in the access method.
        /// </summary>
        public void SendMultipleRequestManufacturerTasksToSender(List<Lanvolia.WcfClient.Common.Entities.Tasks.Task> tasks)
        {
            IList<UpdateTaskRequestDto> updateTasks = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                UpdateTaskRequestDto updateTask = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };

                updateTasks.Add(updateTask);
            }
            _requestManufacturerTaskServiceAccess.SendMultipleRequestManufacturerTasksToSender(updateTasks);
        }

        /// <summary>
        /// Same list as the sender variant; the access method decides the direction of the send.
        /// </summary>
        public void SendMultipleRequestManufacturerTasksToRecipient(List<Lanvolia.WcfClient.Common.Entities.Tasks.Task> tasks)
        {
            IList<UpdateTaskRequestDto> updateTasks = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                UpdateTaskRequestDto updateTask = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };

                updateTasks.Add(updateTask);
            }
            _requestManufacturerTaskServiceAccess.SendMultipleRequestManufacturerTasksToRecipient(updateTasks);
        }

        /// <summary>
        /// Recipient ids are passed on unchanged, with no filtering, unlike forwarding, which
        /// derives them from user entities.
        /// </summary>
        public void RemoveRecipientsMultipleRequestManufacturerTasks(List<Lanvolia.WcfClient.Common.Entities.Tasks.Task> tasks,
           List<int> recipientIds)
        {
            IList<UpdateTaskRequestDto> updateTasks = new List<UpdateTaskRequestDto>();

            foreach (var task in tasks)
            {
                // The protocol entry is normalized to string.Empty for null or empty values,
                // matching the other non-commit batch methods.
                UpdateTaskRequestDto updateTask = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };

                updateTasks.Add(updateTask);
            }
            _requestManufacturerTaskServiceAccess.RemoveRecipientsMultipleRequestManufacturerTasks(updateTasks, recipientIds);
        }
    }
}
