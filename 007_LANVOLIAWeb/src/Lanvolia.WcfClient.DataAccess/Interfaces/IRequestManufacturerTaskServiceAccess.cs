/*
 * Declares request-manufacturer task calls: create one, then batch forward, commit, cancel,
 * reject, send to sender or recipient, and remove recipients. All return void.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IRequestManufacturerTaskServiceAccess : IServiceAccess
    {
        void CreateRequestManufacturerTask(CreateRequestManufacturerTaskRequestDto taskDto);
        /// <summary>
        /// Recipients are an IList here, where other forward calls take an IEnumerable or a node
        /// id.
        /// </summary>
        void ForwardMultipleRequestManufacturerTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, IList<int> recipientIds);
        void CommitMultipleRequestManufacturerTasks(IList<UpdateTaskRequestDto> taskDtos);
        void CancelMultipleRequestManufacturerTasks(IList<UpdateTaskRequestDto> taskDtos);
        void RejectMultipleRequestManufacturerTasks(IList<UpdateTaskRequestDto> taskDtos);
        void SendMultipleRequestManufacturerTasksToSender(IList<UpdateTaskRequestDto> dtos);
        void SendMultipleRequestManufacturerTasksToRecipient(IList<UpdateTaskRequestDto> dtos);
        void RemoveRecipientsMultipleRequestManufacturerTasks(IList<UpdateTaskRequestDto> dtos, List<int> recipientIds);
    }
}
