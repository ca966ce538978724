/*
 * Forwards project task actions to the injected WCF task service, the same contract the MFL and QS
 * task classes use. Creation and the node update handle one task each. Committing, forwarding,
 * cancelling, rejecting, sending and recipient changes each pass a whole list in one call.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class ProjectTaskServiceAccess : IProjectTaskServiceAccess
    {
        private readonly IWcfTaskService _service;

        public ProjectTaskServiceAccess(IWcfTaskService service)
        {
            _service = service;
        }

        public void CommitMultipleProjectTasks(IList<UpdateProjectTaskRequestDto> taskDtos)
        {
            _service.CommitMultipleProjectTasks(taskDtos);
        }

        public void CreateProjectTask(CreateProjectTaskRequestDto taskDto)
        {
            _service.CreateProjectTask(taskDto);
        }

        public void ForwardMultipleProjectTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, int nodeId)
        {
            // Forwarding takes a list of the generic UpdateTaskRequestDto rather than the
            // project-specific one, plus the target node id.
            _service.ForwardToNodeMultipleProjectTasks(updateTaskRequestDtos, nodeId);
        }

        public void CancelMultipleProjectTasks(IList<CancelProjectTaskRequestDto> taskDtos)
        {
            _service.CancelMultipleProjectTasks(taskDtos);
        }

        public void RejectMultipleProjectTasks(IList<RejectProjectTaskRequestDto> taskDtos)
        {
            _service.RejectMultipleProjectTasks(taskDtos);
        }

        public void AddRecipientsMultilpleRequestProjectApproval(IList<UpdateProjectTaskRequestDto> tasks, List<int> recipientIds)
        {
            // One recipient id list is sent with the whole task list in a single call to the
            // service's AddRecipients operation.
            _service.AddRecipientsMultipleProjectTasks(tasks, recipientIds);
        }

        public void SendMultipleProjectTasksToSender(List<UpdateProjectTaskRequestDto> dtos)
        {
            _service.SendToSenderMultipleProjectTasks(dtos);
        }

        public void SendMultipleProjectTasksToRecipient(List<UpdateProjectTaskRequestDto> dtos)
        {
            _service.SendToRecipientMultipleProjectTasks(dtos);
        }

        public void UpdateNodeInProjectTask(int taskId, int nodeId)
        {
            // Acts on a single task by id, unlike the batch methods around it.
            _service.UpdateNodeInProjectTask(taskId, nodeId);
        }

        public void RemoveRecipientsMultipleProjectTasks(List<UpdateProjectTaskRequestDto> dtos, List<int> recipientIds)
        {
            _service.RemoveRecipientsMultipleProjectTasks(dtos, recipientIds);
        }
    }
}
