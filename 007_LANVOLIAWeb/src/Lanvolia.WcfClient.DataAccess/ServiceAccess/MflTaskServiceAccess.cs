/*
 * Forwards MFL task actions to the injected WCF task service. These are creating one task, plus
 * committing, forwarding, cancelling, rejecting, adding or removing recipients, and sending
 * batches of tasks. Apart from creation and the node update, each method passes a whole list in
 * one service call, so a batch costs one round trip.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class MflTaskServiceAccess : IMflTaskServiceAccess
    {
        private readonly IWcfTaskService _service;

        public MflTaskServiceAccess(IWcfTaskService service)
        {
            _service = service;
        }

        public void CreateMflTask(CreateMflTaskRequestDto taskDto)
        {
            _service.CreateMflTask(taskDto);
        }

        public void CommitMultipleMflTasks(IList<UpdateMflTaskRequestDto> taskDtos)
        {
            _service.CommitMultipleMflTasks(taskDtos);
        }

        public void ForwardMultipleMflTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, int nodeId)
        {
            // Forwarding takes the generic UpdateTaskRequestDto rather than the MFL-specific
            // update DTO, together with the target node id, and maps to the service's
            // ForwardToNode operation.
            _service.ForwardToNodeMultipleMflTasks(updateTaskRequestDtos, nodeId);
        }

        public void CancelMultipleMflTasks(IList<CancelMflTaskRequestDto> taskDtos)
        {
            _service.CancelMultipleMflTasks(taskDtos);
        }

        public void RejectMultipleMflTasks(IList<RejectMflTaskRequestDto> taskDtos)
        {
            _service.RejectMultipleMflTasks(taskDtos);
        }

        public void AddRecipientsMultilpleRequestDeviceTasks(IList<UpdateMflTaskRequestDto> tasks, List<int> recipientIds)
        {
            // The same recipient id list is sent with the whole task list in one call.
            _service.AddRecipientsMultipleMflTasks(tasks, recipientIds);
        }

        public void SendMultipleDeviceTasksToSender(List<UpdateMflTaskRequestDto> dtos)
        {
            _service.SendToSenderMultipleMflTasks(dtos);
        }

        public void SendMultipleDeviceTasksToRecipient(List<UpdateMflTaskRequestDto> dtos)
        {
            _service.SendToRecipientMultipleMflTasks(dtos);
        }

        public void UpdateNodeInMflTask(int taskId, int nodeId)
        {
            // Updates a single task by id with the given node id, rather than working on a batch.
            _service.UpdateNodeInMflTask(taskId, nodeId);
        }

        public void RemoveRecipientsMultipleMflTasks(List<UpdateMflTaskRequestDto> dtos, List<int> recipientIds)
        {
            _service.RemoveRecipientsMultipleMflTasks(dtos, recipientIds);
        }
    }
}
