/*
 * Passes request-node-permission-task operations to the injected IWcfTaskService, one call per
 * method, with the arguments unchanged. Commit takes its own DTO type,
 * UpdateNodePermissionTaskRequestDto, while the other batch operations share UpdateTaskRequestDto.
 * Forwarding targets a single node id rather than a list of recipient ids.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class RequestNodePermissionTaskServiceAccess : IRequestNodePermissionTaskServiceAccess
    {
        private readonly IWcfTaskService _service;

        public RequestNodePermissionTaskServiceAccess(IWcfTaskService service)
        {
            _service = service;
        }

        /// <summary>
        /// Commit takes UpdateNodePermissionTaskRequestDto, not the UpdateTaskRequestDto used by
        /// the other batch methods, so callers must build that type to commit.
        /// </summary>
        public void CommitMultipleRequestNodePermissionTasks(IList<UpdateNodePermissionTaskRequestDto> taskDtos)
        {
            _service.CommitMultipleRequestNodePermissionTasks(taskDtos);
        }

        public void CreateRequestNodePermissionTask(CreateNodePermissionTaskRequestDto taskDto)
        {
            _service.CreateRequestNodePermissionTask(taskDto);
        }

        /// <summary>
        /// Unlike the device, manufacturer and token variants, forwarding here sends the tasks to
        /// one node id through ForwardToNodeMultipleRequestNodePermissionTasks instead of adding
        /// recipients.
        /// </summary>
        public void ForwardMultipleRequestNodePermissionTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, int nodeId)
        {
            _service.ForwardToNodeMultipleRequestNodePermissionTasks(updateTaskRequestDtos, nodeId);
        }

        public void CancelMultipleRequestNodePermissionTasks(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.CancelMultipleRequestNodePermissionTasks(taskDtos);
        }

        public void RejectMultipleRequestNodePermissionTasks(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.RejectMultipleRequestNodePermissionTasks(taskDtos);
        }

        /// <summary>
        /// This method's name drops "Node" and misspells "Multiple", but it calls
        /// AddRecipientsMultipleRequestNodePermissionTasks on the service.
        /// </summary>
        public void AddRecipientsMultilpleRequestPermissionTasks(IList<UpdateTaskRequestDto> taskDtos, List<int> recipientIds)
        {
            _service.AddRecipientsMultipleRequestNodePermissionTasks(taskDtos, recipientIds);
        }

        public void SendMultipleRequestNodePermissionTasksToSender(IList<UpdateTaskRequestDto> dtos)
        {
            _service.SendToSenderMultipleRequestNodePermissionTasks(dtos);
        }

        public void SendMultipleRequestNodePermissionTasksToRecipient(IList<UpdateTaskRequestDto> dtos)
        {
            _service.SendToRecipientMultipleRequestNodePermissionTasks(dtos);
        }

        public void RemoveRecipientsMultipleRequestNodePermissionTasks(IList<UpdateTaskRequestDto> dtos, List<int> recipientIds)
        {
            _service.RemoveRecipientsMultipleRequestNodePermissionTasks(dtos, recipientIds);
        }
    }
}
