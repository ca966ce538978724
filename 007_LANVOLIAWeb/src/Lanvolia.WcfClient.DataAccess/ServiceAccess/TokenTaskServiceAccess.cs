/*
 * Passes token-task operations to the injected IWcfTaskService, one call per method. Only
 * forwarding changes its input: it copies the recipient ids into a List. Creation, commit, cancel,
 * reject, both send directions and recipient removal forward their arguments unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class TokenTaskServiceAccess : ITokenTaskServiceAccess
    {
        private readonly IWcfTaskService _service;

        public TokenTaskServiceAccess(IWcfTaskService service)
        {
            _service = service;
        }

        public void CreateTokenTask(CreateTokenTaskRequestDto request)
        {
            _service.CreateTokenTask(request);
        }

        /// <summary>
        /// Commit takes a List rather than an IList and passes it on as it is.
        /// </summary>
        public void CommitMultipleTokenTasks(List<UpdateTaskRequestDto> dtos)
        {
            _service.CommitMultipleTokenTasks(dtos);
        }

        public void ForwardMultipleTokenTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, IEnumerable<int> recipientIds)
        {
            // Forwarding is the service's add-recipients operation. ToList enumerates recipientIds
            // exactly once, so a lazy sequence is evaluated here at call time. A null sequence
            // throws ArgumentNullException before the service is called.
            _service.AddRecipientsMultipleTokenTasks(updateTaskRequestDtos, recipientIds.ToList());
        }

        public void CancelMultipleTokenTasks(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.CancelMultipleTokenTasks(taskDtos);
        }

        public void RejectMultipleTokenTasks(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.RejectMultipleTokenTasks(taskDtos);
        }

        public void SendMultipleTokenTasksToSender(IList<UpdateTaskRequestDto> dtos)
        {
            _service.SendToSenderMultipleTokenTasks(dtos);
        }

        public void SendMultipleTokenTasksToRecipient(IList<UpdateTaskRequestDto> dtos)
        {
            _service.SendToRecipientMultipleTokenTasks(dtos);
        }

        public void RemoveRecipientsMultipleTokenTasks(IList<UpdateTaskRequestDto> dtos, List<int> recipientIds)
        {
            // Removal passes the recipient List through without the copy that forwarding makes.
            _service.RemoveRecipientsMultipleTokenTasks(dtos, recipientIds);
        }
    }
}
