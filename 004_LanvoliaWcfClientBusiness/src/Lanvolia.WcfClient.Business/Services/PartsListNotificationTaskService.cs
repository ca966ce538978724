/*
 * Turns parts-list notification task entities into update request DTOs and hands each batch to the
 * matching batch operation on one injected access object. Every update method copies only the task
 * id and the protocol entry to add, so no other task state set on the client is sent. Forward,
 * cancel and reject turn a null or empty protocol entry into string.Empty, while the other update
 * methods pass it through as is. Creating tasks needs no task entities, only parts-list ids, one
 * request each.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.Business.Services
{
    public class PartsListNotificationTaskService : ServiceBase, IPartsListNotificationTaskService
    {
        private readonly IPartsListNotificationTaskServiceAccess _partsListNotificationTaskServiceAccess;

        public PartsListNotificationTaskService(IPartsListNotificationTaskServiceAccess partsListNotificationTaskServiceAccess)
        {
            _partsListNotificationTaskServiceAccess = partsListNotificationTaskServiceAccess;
        }

        /// <summary>
        /// Reads task.Id.Value, so every task must already have an id. The whole batch goes to the
        /// access layer in one call, and an empty input still sends an empty list.
        /// </summary>
        public void CommitMultiplePartsListNotificationTasks(IEnumerable<PartsListNotificationTask> tasks)
        {
            var taskDtos = new List<UpdateTaskRequestDto>();
            
            foreach (var task in tasks)
            {
                var dto = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = task.ProtocolEntryToAdd,
                };

                taskDtos.Add(dto);
            }

            _partsListNotificationTaskServiceAccess.CommitMultiplePartsListNotificationTasks(taskDtos);
        }

        /// <summary>
        /// recipientIds is passed once, next to the DTO list, and so applies to every task in the
        /// batch rather than to single tasks.
        /// </summary>
        public void ForwardMultiplePartsListNotificationTasks(IEnumerable<Task> tasks, List<int> recipientIds)
        {
            IList<UpdateTaskRequestDto> taskDtos = new List<UpdateTaskRequestDto>();

            foreach (var task in tasks)
            {
                // Null and empty ProtocolEntryToAdd both become string.Empty, so this DTO never
                // carries null; a task whose entry is null is sent with "".
                var dto = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd, 
                };

                taskDtos.Add(dto);
            }

            _partsListNotificationTaskServiceAccess.ForwardMultiplePartsListNotificationTasks(taskDtos, recipientIds);
        }

        /// <summary>
        /// Uses the same mapping as forwarding, with null entries normalised to empty, but sends no
        /// recipient list.
        /// </summary>
        public void CancelMultiplePartsListNotificationTasks(IEnumerable<Task> tasks)
        {
            IList<UpdateTaskRequestDto> taskDtos = new List<UpdateTaskRequestDto>();

            foreach (var task in tasks)
            {
                var dto = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd, 
                };

                taskDtos.Add(dto);
            }

            _partsListNotificationTaskServiceAccess.CancelMultiplePartsListNotificationTasks(taskDtos);
        }

        /// <summary>
        /// Uses the same normalisation of null protocol entries to string.Empty as forward and
        /// cancel.
        /// </summary>
        public void RejectMultiplePartsListNotificationTasks(IEnumerable<Task> tasks)
        {
            IList<UpdateTaskRequestDto> taskDtos = new List<UpdateTaskRequestDto>();

            foreach (var task in tasks)
            {
                var dto = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd, 
                };

                taskDtos.Add(dto);
            }

            _partsListNotificationTaskServiceAccess.RejectMultiplePartsListNotificationTasks(taskDtos);
        }

        /// <summary>
        /// Unlike forward, cancel and reject, this copies a null ProtocolEntryToAdd into the DTO as
        /// null.
        /// </summary>
        public void SendToSenderMultiplePartsListNotificationTasks(IEnumerable<Task> tasks)
        {
            var taskDtos = new List<UpdateTaskRequestDto>();

            foreach (var task in tasks)
            {
                var dto = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = task.ProtocolEntryToAdd, 
                };

                taskDtos.Add(dto);
            }

            _partsListNotificationTaskServiceAccess.SendToSenderMultiplePartsListNotificationTasks(taskDtos);
        }

        public void SendToRecipientMultiplePartsListNotificationTasks(IEnumerable<Task> tasks)
        {
            var taskDtos = new List<UpdateTaskRequestDto>();

            foreach (var task in tasks)
            {
                var dto = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = task.ProtocolEntryToAdd,
                };

                taskDtos.Add(dto);
            }

            _partsListNotificationTaskServiceAccess.SendToRecipientMultiplePartsListNotificationTasks(taskDtos);
        }

        /// <summary>
        /// Takes a List rather than any IEnumerable. recipientIds is sent once for the whole batch
        /// together with the task DTOs.
        /// </summary>
        public void RemoveRecipientsMultiplePartsListNotificationTasks(List<Task> tasks, List<int> recipientIds)
        {
            var taskDtos = new List<UpdateTaskRequestDto>();
            
            foreach (var task in tasks)
            {
                var dto = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = task.ProtocolEntryToAdd, 
                };

                taskDtos.Add(dto);
            }

            _partsListNotificationTaskServiceAccess.RemoveRecipientsMultiplePartsListNotificationTasks(taskDtos, recipientIds);
        }

        /// <summary>
        /// Builds one create request per parts-list id, in input order. Duplicate ids give
        /// duplicate requests, since nothing is filtered here.
        /// </summary>
        public void CreateMultiplePartsListNotificationTasks(IEnumerable<int> partsListIds)
        {
            var createPartsListNotificationTaskRequestDtos = partsListIds.Select(x => new CreatePartsListNotificationTaskRequestDto
            {
                PartsListId = x,
            }).ToList();

            _partsListNotificationTaskServiceAccess.CreateMultiplePartsListNotificationTasks(createPartsListNotificationTaskRequestDtos);
        }
    }
}
