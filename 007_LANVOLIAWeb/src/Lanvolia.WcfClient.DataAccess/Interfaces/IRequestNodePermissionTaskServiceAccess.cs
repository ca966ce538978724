/*
 * Declares node-permission request task calls: create one, then batch commit, forward, cancel,
 * reject, add or remove recipients, and send to sender or recipient. All return void.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IRequestNodePermissionTaskServiceAccess : IServiceAccess
    {
        /// <summary>
        /// Only commit and create use node-permission-specific DTOs; the rest take
        /// UpdateTaskRequestDto.
        /// </summary>
        void CommitMultipleRequestNodePermissionTasks(IList<UpdateNodePermissionTaskRequestDto> taskDtos);
        void CreateRequestNodePermissionTask(CreateNodePermissionTaskRequestDto taskDto);
        /// <summary>
        /// Forwarding targets a single node id, not a list of recipients.
        /// </summary>
        void ForwardMultipleRequestNodePermissionTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, int nodeId);
        void CancelMultipleRequestNodePermissionTasks(IList<UpdateTaskRequestDto> taskDtos);
        void RejectMultipleRequestNodePermissionTasks(IList<UpdateTaskRequestDto> taskDtos);
        void AddRecipientsMultilpleRequestPermissionTasks(IList<UpdateTaskRequestDto> taskDtos, List<int> recipientIds);
        void SendMultipleRequestNodePermissionTasksToSender(IList<UpdateTaskRequestDto> dtos);
        void SendMultipleRequestNodePermissionTasksToRecipient(IList<UpdateTaskRequestDto> dtos);
        void RemoveRecipientsMultipleRequestNodePermissionTasks(IList<UpdateTaskRequestDto> dtos, List<int> recipientIds);
    }
}
