/*
 * Passes request-manufacturer-task operations to the injected IWcfTaskService, one service call
 * per method. Only the forwarding method changes its arguments: it copies the recipient ids into a
 * new List before the call. All other arguments are passed as received.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class RequestManufacturerTaskServiceAccess : IRequestManufacturerTaskServiceAccess
    {
        private readonly IWcfTaskService _service;

        public RequestManufacturerTaskServiceAccess(IWcfTaskService service)
        {
            _service = service;
        }

        public void CreateRequestManufacturerTask(CreateRequestManufacturerTaskRequestDto taskDto)
        {
            _service.CreateRequestManufacturerTask(taskDto);
        }

        /// <summary>
        /// Forwarding is the service's add-recipients operation. ToList copies recipientIds, which
        /// can be any IList, into a new List. A null recipientIds throws ArgumentNullException
        /// here, before the service is called.
        /// </summary>
        public void ForwardMultipleRequestManufacturerTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, IList<int> recipientIds)
        {
            _service.AddRecipientsMultipleRequestManufacturerTasks(updateTaskRequestDtos, recipientIds.ToList());
        }

        /// <summary>
        /// Commit, cancel, reject and both send methods all take the same UpdateTaskRequestDto list
        /// and pass it as it is.
        /// </summary>
        public void CommitMultipleRequestManufacturerTasks(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.CommitMultipleRequestManufacturerTasks(taskDtos);
        }

        public void CancelMultipleRequestManufacturerTasks(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.CancelMultipleRequestManufacturerTasks(taskDtos);
        }

        public void RejectMultipleRequestManufacturerTasks(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.RejectMultipleRequestManufacturerTasks(taskDtos);
        }

        public void SendMultipleRequestManufacturerTasksToSender(IList<UpdateTaskRequestDto> dtos)
        {
            _service.SendToSenderMultipleRequestManufacturerTasks(dtos);
        }

        public void SendMultipleRequestManufacturerTasksToRecipient(IList<UpdateTaskRequestDto> dtos)
        {
            _service.SendToRecipientMultipleRequestManufacturerTasks(dtos);
        }

        /// <summary>
        /// Unlike forwarding, removal takes a List and hands the same instance to the service
        /// without copying it.
        /// </summary>
        public void RemoveRecipientsMultipleRequestManufacturerTasks(IList<UpdateTaskRequestDto> dtos, List<int> recipientIds)
        {
            _service.RemoveRecipientsMultipleRequestManufacturerTasks(dtos, recipientIds);
        }
    }
}
