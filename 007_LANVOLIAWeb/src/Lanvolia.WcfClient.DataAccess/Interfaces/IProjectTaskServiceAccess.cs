/*
 * Declares project-task calls: create one task, then batch commit, forward, cancel, reject, add or
 * remove recipients, send to sender or recipient, and reassign a task's node. Each call returns
 * void.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IProjectTaskServiceAccess : IServiceAccess
    {
        /// <summary>
        /// Commit, cancel and reject each take their own request DTO type, unlike the forward call
        /// that follows.
        /// </summary>
        void CommitMultipleProjectTasks(IList<UpdateProjectTaskRequestDto> taskDtos);
        void CreateProjectTask(CreateProjectTaskRequestDto taskDto);
        /// <summary>
        /// Forwards to a node id rather than to recipient ids, unlike the QS and token task
        /// contracts.
        /// </summary>
        void ForwardMultipleProjectTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, int nodeId);
        void CancelMultipleProjectTasks(IList<CancelProjectTaskRequestDto> taskDtos);
        void RejectMultipleProjectTasks(IList<RejectProjectTaskRequestDto> taskDtos);
        void AddRecipientsMultilpleRequestProjectApproval(IList<UpdateProjectTaskRequestDto> tasks, List<int> recipientIds);
        void SendMultipleProjectTasksToSender(List<UpdateProjectTaskRequestDto> dtos);
        void SendMultipleProjectTasksToRecipient(List<UpdateProjectTaskRequestDto> dtos);
        /// <summary>
        /// Changes one task at a time, addressed by task id and node id.
        /// </summary>
        void UpdateNodeInProjectTask(int taskId, int nodeId);
        void RemoveRecipientsMultipleProjectTasks(List<UpdateProjectTaskRequestDto> dtos, List<int> recipientIds);
    }
}
