/*
 * Declares the inquiry-task counterpart of the device-task contract, with the same batch commit,
 * forward, cancel, send and recipient-removal shapes, plus creation and a lookup of related
 * inquiry tasks by task id.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IInquiryTaskServiceAccess : IServiceAccess
    {
        /// <summary>
        /// Requires a concrete List, as the matching member of IDeviceTaskServiceAccess does.
        /// </summary>
        void CommitMultipleInquiryTasks(List<UpdateTaskRequestDto> dtos);
        void CreateInquiryTask(CreateInquiryTaskRequestDto request);
        void ForwardMultipleInquiryTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, IEnumerable<int> recipientIds);
        void CancelMultipleInquiryTasks(IList<UpdateTaskRequestDto> taskDtos);
        void SendMultipleInquiryTasksToSender(IList<UpdateTaskRequestDto> taskDtos);
        void SendMultipleInquiryTasksToRecipient(IList<UpdateTaskRequestDto> taskDtos);
        void RemoveRecipientsMultipleInquiryTasks(IList<UpdateTaskRequestDto> taskDtos, List<int> userIds);
        IList<RelatedInquiryTaskDto> GetInquiryTasksFor(int inquiredTaskId);
    }
}
