/*
 * Adapts parts list notification task operations onto the shared WCF task service. Each method
 * makes exactly one service call, and the only local work is converting recipient ids to a list.
 * Task updates travel as UpdateTaskRequestDto collections, so every operation acts on a batch of
 * tasks at once.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class PartsListNotificationTaskServiceAccess : IPartsListNotificationTaskServiceAccess
    {
        /// <summary>
        /// The same task service contract that InquiryTaskServiceAccess uses, reached here through
        /// its parts list notification operations.
        /// </summary>
        private readonly IWcfTaskService _service;

        public PartsListNotificationTaskServiceAccess(IWcfTaskService service)
        {
            _service = service;
        }

        public void CommitMultiplePartsListNotificationTasks(List<UpdateTaskRequestDto> dtos)
        {
            _service.CommitMultiplePartsListNotificationTasks(dtos);
        }

        /// <summary>
        /// Forwarding is done by the service's add-recipients operation.
        /// </summary>
        public void ForwardMultiplePartsListNotificationTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, IEnumerable<int> recipientIds)
        {
            // ToList enumerates recipientIds once; a null sequence throws ArgumentNullException
            // before the service is called.
            _service.AddRecipientsMultiplePartsListNotificationTasks(updateTaskRequestDtos, recipientIds.ToList());
        }

        public void CancelMultiplePartsListNotificationTasks(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.CancelMultiplePartsListNotificationTasks(taskDtos);
        }

        /// <summary>
        /// Reject is offered for parts list notification tasks, and the batch is handed on as is.
        /// </summary>
        public void RejectMultiplePartsListNotificationTasks(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.RejectMultiplePartsListNotificationTasks(taskDtos);
        }

        public void SendToSenderMultiplePartsListNotificationTasks(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.SendToSenderMultiplePartsListNotificationTasks(taskDtos);
        }

        /// <summary>
        /// Both arguments are already Lists and are passed through unchanged, unlike the
        /// add-recipients path, which converts its ids.
        /// </summary>
        public void RemoveRecipientsMultiplePartsListNotificationTasks(List<UpdateTaskRequestDto> taskDtos, List<int> recipientIds)
        {
            _service.RemoveRecipientsMultiplePartsListNotificationTasks(taskDtos, recipientIds);
        }

        public void SendToRecipientMultiplePartsListNotificationTasks(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.SendToRecipientMultiplePartsListNotificationTasks(taskDtos);
        }

        /// <summary>
        /// Creation takes a batch of create requests and sends it in one call.
        /// </summary>
        public void CreateMultiplePartsListNotificationTasks(IList<CreatePartsListNotificationTaskRequestDto> createPartsListNotificationTaskRequestDtos)
        {
            _service.CreateMultiplePartsListNotificationTasks(createPartsListNotificationTaskRequestDtos);
        }
    }
}
