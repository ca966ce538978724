/*
 * Declares Mfl task operations: creation, batch commit, forward, cancel, reject, adding and
 * removing recipients, sending to sender or recipient, and moving a task to another node.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IMflTaskServiceAccess : IServiceAccess
    {
        void CreateMflTask(CreateMflTaskRequestDto taskDto);
        void CommitMultipleMflTasks(IList<UpdateMflTaskRequestDto> taskDtos);
        /// <summary>
        /// Takes the general UpdateTaskRequestDto and a single node id, unlike the other batch
        /// members here that take UpdateMflTaskRequestDto.
        /// </summary>
        void ForwardMultipleMflTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, int nodeId);
        void CancelMultipleMflTasks(IList<CancelMflTaskRequestDto> taskDtos);
        void RejectMultipleMflTasks(IList<RejectMflTaskRequestDto> taskDtos);
        void AddRecipientsMultilpleRequestDeviceTasks(IList<UpdateMflTaskRequestDto> tasks, List<int> recipientIds);
        /// <summary>
        /// Shares its name with a member of IDeviceTaskServiceAccess but its parameter type
        /// differs, so a class implementing both gets two overloads.
        /// </summary>
        void SendMultipleDeviceTasksToSender(List<UpdateMflTaskRequestDto> dtos);
        void SendMultipleDeviceTasksToRecipient(List<UpdateMflTaskRequestDto> dtos);
        void UpdateNodeInMflTask(int taskId, int nodeId);
        void RemoveRecipientsMultipleMflTasks(List<UpdateMflTaskRequestDto> dtos, List<int> recipientIds);
    }
}
