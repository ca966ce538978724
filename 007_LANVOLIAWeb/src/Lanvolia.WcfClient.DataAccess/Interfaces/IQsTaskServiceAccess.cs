/*
 * Declares batch calls on QS tasks: commit, forward, close, cancel, reject and remove recipients.
 * All share UpdateTaskRequestDto and return void.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IQsTaskServiceAccess : IServiceAccess
    {
        /// <summary>
        /// Commit takes a concrete List, while the other calls accept IList.
        /// </summary>
        void CommitMultipleQsTasks(List<UpdateTaskRequestDto> dtos);
        void ForwardMultipleQsTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, IEnumerable<int> recipientIds);
        void CloseMultipleQsTasks(IList<UpdateTaskRequestDto> taskDtos);
        void CancelMultipleQsTasks(IList<UpdateTaskRequestDto> taskDtos);
        void RejectMultipleQsTasks(IList<UpdateTaskRequestDto> taskDtos);
        void RemoveRecipientsMultipleQSTasks(IList<UpdateTaskRequestDto> taskDtos, List<int> recipientIds);
    }
}
