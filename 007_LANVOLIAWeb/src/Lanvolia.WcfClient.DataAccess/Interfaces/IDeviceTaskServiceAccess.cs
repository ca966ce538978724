/*
 * Declares batch operations on device tasks, each taking a list of UpdateTaskRequestDto, plus one
 * creation call; every member returns void, so a failure can reach the caller only as an
 * exception.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IDeviceTaskServiceAccess : IServiceAccess
    {
        /// <summary>
        /// Requires a concrete List, unlike the IList parameters of the other batch members here.
        /// </summary>
        void CommitMultipleDeviceTasks(List<UpdateTaskRequestDto> dtos);
        void CreateDeviceTask(CreateDeviceTaskRequestDto request);
        void ForwardMultipleDeviceTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, IEnumerable<int> recipientIds);
        void CancelMultipleDeviceTasks(IList<UpdateTaskRequestDto> taskDtos);
        void SendMultipleDeviceTasksToSender(IList<UpdateTaskRequestDto> taskDtos);
        void SendMultipleDeviceTasksToRecipient(IList<UpdateTaskRequestDto> taskDtos);
        void RemoveRecipientsMultipleDeviceTasks(IList<UpdateTaskRequestDto> taskDtos, List<int> recipientIds);
    }
}
