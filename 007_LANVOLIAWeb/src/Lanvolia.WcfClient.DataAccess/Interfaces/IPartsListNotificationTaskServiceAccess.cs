/*
 * Declares batch operations on parts-list notification tasks: commit, forward, cancel, reject,
 * send to recipient or sender, remove recipients and create. Each takes a list of request DTOs and
 * returns void.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IPartsListNotificationTaskServiceAccess : IServiceAccess
    {
        /// <summary>
        /// Takes a concrete List, while most siblings accept IList, so callers holding only an
        /// IList must copy it first.
        /// </summary>
        void CommitMultiplePartsListNotificationTasks(List<UpdateTaskRequestDto> dtos);
        /// <summary>
        /// Recipients come as an IEnumerable of ids, separate from the task DTOs, so every task in
        /// the batch is forwarded to the same set.
        /// </summary>
        void ForwardMultiplePartsListNotificationTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, IEnumerable<int> recipientIds);
        void CancelMultiplePartsListNotificationTasks(IList<UpdateTaskRequestDto> taskDtos);
        void RejectMultiplePartsListNotificationTasks(IList<UpdateTaskRequestDto> taskDtos);
        void SendToRecipientMultiplePartsListNotificationTasks(IList<UpdateTaskRequestDto> taskDtos);
        void SendToSenderMultiplePartsListNotificationTasks(IList<UpdateTaskRequestDto> taskDtos);
        /// <summary>
        /// Also takes concrete Lists for both the tasks and the recipient ids.
        /// </summary>
        void RemoveRecipientsMultiplePartsListNotificationTasks(List<UpdateTaskRequestDto> taskDtos, List<int> recipientIds);
        void CreateMultiplePartsListNotificationTasks(IList<CreatePartsListNotificationTaskRequestDto> createPartsListNotificationTaskRequestDtos);
    }
}
