/*
 * Turns client-side task entities into update request DTOs and hands them to the inquiry task
 * access layer. Each batch method (commit, forward, cancel, send, remove recipients) makes exactly
 * one access call. Creation maps a single request with AutoMapper's static Mapper. Each batch
 * method builds the whole DTO list before its one call, so a task without an Id throws before
 * anything is sent. Loading related inquiry tasks runs the synchronous access call on the thread
 * pool and maps the result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.Business.Services
{
    public class InquiryTaskService : ServiceBase, IInquiryTaskService
    {
        private readonly IInquiryTaskServiceAccess _inquiryTaskServiceAccess;

        public InquiryTaskService(IInquiryTaskServiceAccess inquiryTaskServiceAccess)
        {
            _inquiryTaskServiceAccess = inquiryTaskServiceAccess;
        }

        public void CreateInquiryTask(CreateInquiryTaskRequest request)
        {
            // The request entity is mapped to its DTO, then passed on; nothing is returned to the
            // caller.
            _inquiryTaskServiceAccess.CreateInquiryTask(Mapper.Map<CreateInquiryTaskRequest, CreateInquiryTaskRequestDto>(request));
        }

        /// <summary>
        /// Unlike the other batch methods, ProtocolEntryToAdd is copied as is, so a null entry
        /// reaches the DTO as null rather than as an empty string.
        /// </summary>
        public void CommitMultipleInquiryTasks(IEnumerable<InquiryTask> tasks)
        {
            var updateTaskRequestList = new List<UpdateTaskRequestDto>();
            // task.Id.Value throws InvalidOperationException for a task whose Id is null. The
            // projection runs while the list is filled, so this happens before the access call.
            foreach (var taskDto in tasks.Select(task => new UpdateTaskRequestDto
            {
                TaskId = task.Id.Value,
                ProtocolEntryToAdd = task.ProtocolEntryToAdd
            }))
            {
                updateTaskRequestList.Add(taskDto);
            }

            _inquiryTaskServiceAccess.CommitMultipleInquiryTasks(updateTaskRequestList);
        }

        public void ForwardMultipleInquiryTasks(IEnumerable<Task> tasks, IEnumerable<Common.Entities.Users.User> recipients)
        {
            IList<UpdateTaskRequestDto> updateTaskRequestList = new List<UpdateTaskRequestDto>();
            // Recipients without an Id are dropped silently: for recipients with Ids 5, null and
            // 9, the list sent is [5, 9].
            var recipientIdList = recipients.Where(recipient => recipient.Id.HasValue).Select(recipient => recipient.Id.Value).ToList();

            // A null or empty protocol entry is turned into string.Empty, so these DTOs never
            // carry null.
            foreach (var taskDto in tasks.Select(task => new UpdateTaskRequestDto
            {
                TaskId = task.Id.Value,
                ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
            }))
            {
                updateTaskRequestList.Add(taskDto);
            }

            _inquiryTaskServiceAccess.ForwardMultipleInquiryTasks(updateTaskRequestList, recipientIdList);
        }

        public void CancelMultipleInquiryTasks(IEnumerable<Task> tasks)
        {
            IList<UpdateTaskRequestDto> updateTaskRequestList = new List<UpdateTaskRequestDto>();

            // Same projection as in ForwardMultipleInquiryTasks: one DTO per task, with a non-null
            // protocol entry.
            foreach (var taskDto in tasks.Select(task => new UpdateTaskRequestDto
            {
                TaskId = task.Id.Value,
                ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
            }))
            {
                updateTaskRequestList.Add(taskDto);
            }

            _inquiryTaskServiceAccess.CancelMultipleInquiryTasks(updateTaskRequestList);
        }

        public void SendMultipleInquiryTasksToRecipient(IEnumerable<Task> tasks)
        {
            IList<UpdateTaskRequestDto> updateTaskRequestList = new List<UpdateTaskRequestDto>();

            foreach (var taskDto in tasks.Select(task => new UpdateTaskRequestDto
            {
                TaskId = task.Id.Value,
                ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
            }))
            {
                updateTaskRequestList.Add(taskDto);
            }

            _inquiryTaskServiceAccess.SendMultipleInquiryTasksToRecipient(updateTaskRequestList);
        }

        public void SendMultipleInquiryTasksToSender(IEnumerable<Task> tasks)
        {
            IList<UpdateTaskRequestDto> updateTaskRequestList = new List<UpdateTaskRequestDto>();

            foreach (var taskDto in tasks.Select(task => new UpdateTaskRequestDto
            {
                TaskId = task.Id.Value,
                ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
            }))
            {
                updateTaskRequestList.Add(taskDto);
            }

            _inquiryTaskServiceAccess.SendMultipleInquiryTasksToSender(updateTaskRequestList);
        }

        /// <summary>
        /// userIds go to the access layer unchanged alongside the task batch; unlike the recipients
        /// in ForwardMultipleInquiryTasks, they are not filtered here.
        /// </summary>
        public void RemoveRecipientsMultipleInquiryTasks(IEnumerable<Task> tasks, List<int> userIds)
        {
            IList<UpdateTaskRequestDto> updateTaskRequestList = new List<UpdateTaskRequestDto>();

            foreach (var taskDto in tasks.Select(task => new UpdateTaskRequestDto
            {
                TaskId = task.Id.Value,
                ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
            }))
            {
                updateTaskRequestList.Add(taskDto);
            }

            _inquiryTaskServiceAccess.RemoveRecipientsMultipleInquiryTasks(updateTaskRequestList, userIds);
        }

        /// <summary>
        /// The return type is fully qualified because the unqualified Task in this file is the
        /// entity type from Common.Entities.Tasks.
        /// </summary>
        public System.Threading.Tasks.Task<List<RelatedInquiryTask>> GetInquiryTasksForAsync(int inquiredTaskId, CancellationToken cancellationToken)
        {
            // Task.Run only uses cancellationToken to skip starting the work; once
            // GetInquiryTasksFor is running, the token does not stop it. ToList inside the lambda
            // forces the fetch on the pool thread before mapping.
            return System.Threading.Tasks.Task.Run(() => Mapper
                .Map<List<WcfDto.Dtos.RelatedInquiryTaskDto>, List<RelatedInquiryTask>>(_inquiryTaskServiceAccess
                    .GetInquiryTasksFor(inquiredTaskId).ToList()), cancellationToken);
        }
    }
}
