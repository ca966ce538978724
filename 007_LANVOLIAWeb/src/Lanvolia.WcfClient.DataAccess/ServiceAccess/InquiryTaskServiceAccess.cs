/*
 * Adapts inquiry task operations onto the shared WCF task service, one service call per method.
 * The only local work is turning recipient sequences into lists. Method names do not always match
 * the service operation they reach: forwarding calls the add-recipients operation, and the send
 * methods call operations with the verb placed first.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class InquiryTaskServiceAccess : IInquiryTaskServiceAccess
    {
        private readonly IWcfTaskService _service;

        public InquiryTaskServiceAccess(IWcfTaskService service)
        {
            _service = service;
        }

        /// <summary>
        /// Unlike the other update methods, this one takes a concrete List and hands it on
        /// unchanged.
        /// </summary>
        public void CommitMultipleInquiryTasks(List<UpdateTaskRequestDto> dtos)
        {
            _service.CommitMultipleInquiryTasks(dtos);
        }

        public void CreateInquiryTask(CreateInquiryTaskRequestDto request)
        {
            _service.CreateInquiryTask(request);
        }

        /// <summary>
        /// Forwarding is carried out by the service's add-recipients operation.
        /// </summary>
        public void ForwardMultipleInquiryTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, IEnumerable<int> recipientIds)
        {
            // ToList enumerates recipientIds once and sends the result as a list; a null sequence
            // makes ToList throw ArgumentNullException before any service call. An empty sequence
            // is still sent, as an empty list.
            _service.AddRecipientsMultipleInquiryTasks(updateTaskRequestDtos, recipientIds.ToList());
        }

        public void CancelMultipleInquiryTasks(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.CancelMultipleInquiryTasks(taskDtos);
        }

        public void SendMultipleInquiryTasksToSender(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.SendToSenderMultipleInquiryTasks(taskDtos);
        }

        public void SendMultipleInquiryTasksToRecipient(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.SendToRecipientMultipleInquiryTasks(taskDtos);
        }

        /// <summary>
        /// userIds is already a List, so it is passed through without conversion.
        /// </summary>
        public void RemoveRecipientsMultipleInquiryTasks(IList<UpdateTaskRequestDto> taskDtos, List<int> userIds)
        {
            _service.RemoveRecipientsMultipleInquiryTasks(taskDtos, userIds);
        }

        public IList<RelatedInquiryTaskDto> GetInquiryTasksFor(int inquiredTaskId)
        {
            return _service.GetInquiryTasksFor(inquiredTaskId);
        }
    }
}
