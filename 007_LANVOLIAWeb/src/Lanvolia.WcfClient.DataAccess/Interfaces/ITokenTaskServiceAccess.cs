/*
 * Declares token-task calls: create one, then batch commit, forward, cancel, reject, send to
 * sender or recipient, and remove recipients. All return void.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface ITokenTaskServiceAccess : IServiceAccess
    {
        void CreateTokenTask(CreateTokenTaskRequestDto request);
        /// <summary>
        /// Commit takes a concrete List; forward takes recipient ids as an IEnumerable shared by
        /// every task.
        /// </summary>
        void CommitMultipleTokenTasks(List<UpdateTaskRequestDto> dtos);
        void ForwardMultipleTokenTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, IEnumerable<int> recipientIds);
        void CancelMultipleTokenTasks(IList<UpdateTaskRequestDto> taskDtos);
        void RejectMultipleTokenTasks(IList<UpdateTaskRequestDto> taskDtos);
        void SendMultipleTokenTasksToSender(IList<UpdateTaskRequestDto> dtos);
        void SendMultipleTokenTasksToRecipient(IList<UpdateTaskRequestDto> dtos);
        void RemoveRecipientsMultipleTokenTasks(IList<UpdateTaskRequestDto> dtos, List<int> recipientIds);
    }
}
