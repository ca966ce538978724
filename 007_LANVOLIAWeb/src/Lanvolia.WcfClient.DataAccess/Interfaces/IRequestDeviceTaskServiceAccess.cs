/*
 * Declares request-device task calls: create one, then batch reject, cancel, commit, add or remove
 * recipients, and send to sender or recipient. Each call returns void.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IRequestDeviceTaskServiceAccess : IServiceAccess
    {
        /// <summary>
        /// Reject, cancel, create and commit each use their own DTO type, while the rest share
        /// UpdateTaskRequestDto.
        /// </summary>
        void RejectMultipleRequestDeviceTasks(IList<RejectRequestDeviceTaskRequestDto> taskDtos);
        void CancelMultipleRequestDeviceTasks(IList<CancelRequestDeviceTaskRequestDto> taskDtos);
        void CreateRequestDeviceTask(CreateRequestDeviceTaskRequestDto request);
        void CommitMultipleRequestDeviceTasks(List<UpdateRequestDeviceTaskRequestDto> dtos);
        void AddRecipientsMultilpleRequestDeviceTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds);
        void SendMultipleRequestDeviceTasksToSender(IList<UpdateTaskRequestDto> dtos);
        void SendMultipleRequestDeviceTasksToRecipient(IList<UpdateTaskRequestDto> dtos);
        void RemoveRecipientsMultipleRequestDeviceTasks(IList<UpdateTaskRequestDto> dtos, List<int> recipientIds);
    }
}
