/*
 * Forwards QS task batches to the injected WCF task service: committing, forwarding, closing,
 * cancelling, rejecting and removing recipients, each as one call carrying the whole list. Unlike
 * the MFL and project task classes, there is no creation or node update here.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class QsTaskServiceAccess : IQsTaskServiceAccess
    {
        private readonly IWcfTaskService _service;

        public QsTaskServiceAccess(IWcfTaskService service)
        {
            _service = service;
        }

        public void CommitMultipleQsTasks(List<UpdateTaskRequestDto> dtos)
        {
            _service.CommitMultipleQsTasks(dtos);
        }

        public void ForwardMultipleQsTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, IEnumerable<int> recipientIds)
        {
            // Forwarding a QS task means adding recipients. The ids are copied with ToList into
            // the List the service needs, and a null recipientIds throws ArgumentNullException
            // before the call.
            _service.AddRecipientsMultipleQsTasks(updateTaskRequestDtos, recipientIds.ToList());
        }

        public void CloseMultipleQsTasks(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.CloseMultipleQsTasks(taskDtos);
        }

        public void CancelMultipleQsTasks(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.CancelMultipleQsTasks(taskDtos);
        }

        public void RejectMultipleQsTasks(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.RejectMultipleQsTasks(taskDtos);
        }

        public void RemoveRecipientsMultipleQSTasks(IList<UpdateTaskRequestDto> taskDtos, List<int> recipientIds)
        {
            _service.RemoveRecipientsMultipleQsTasks(taskDtos, recipientIds);
        }
    }
}
