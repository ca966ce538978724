/*
 * Passes each request-device-task operation straight to the injected IWcfTaskService with the same
 * arguments and returns nothing, so the class holds no state besides the service reference.
 * Callers reach it through IRequestDeviceTaskServiceAccess, and whatever the service does with
 * empty lists, nulls or failures reaches the caller unchanged.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class RequestDeviceTaskServiceAccess : IRequestDeviceTaskServiceAccess
    {
        /// <summary>
        /// Set once in the constructor and used by every method. The constructor does not check it
        /// for null, so a null service only fails with a NullReferenceException on the first call.
        /// </summary>
        private readonly IWcfTaskService _service;

        public RequestDeviceTaskServiceAccess(IWcfTaskService service)
        {
            _service = service;
        }

        public void RejectMultipleRequestDeviceTasks(IList<RejectRequestDeviceTaskRequestDto> taskDtos)
        {
            _service.RejectMultipleRequestDeviceTasks(taskDtos);
        }

        public void CancelMultipleRequestDeviceTasks(IList<CancelRequestDeviceTaskRequestDto> taskDtos)
        {
            _service.CancelMultipleRequestDeviceTasks(taskDtos);
        }

        public void CreateRequestDeviceTask(CreateRequestDeviceTaskRequestDto request)
        {
            _service.CreateRequestDeviceTask(request);
        }

        public void CommitMultipleRequestDeviceTasks(List<UpdateRequestDeviceTaskRequestDto> dtos)
        {
            _service.CommitMultipleRequestDeviceTasks(dtos);
        }

        /// <summary>
        /// The spelling of this method's name differs from the service operation it calls,
        /// AddRecipientsMultipleRequestDeviceTasks. Both lists go to the service as they are.
        /// </summary>
        public void AddRecipientsMultilpleRequestDeviceTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds)
        {
            _service.AddRecipientsMultipleRequestDeviceTasks(updateTaskRequestDtos, recipientIds);
        }

        /// <summary>
        /// This method and the next map to the service's SendToSender and SendToRecipient
        /// operations, whose names put the words in a different order.
        /// </summary>
        public void SendMultipleRequestDeviceTasksToSender(IList<UpdateTaskRequestDto> dtos)
        {
            _service.SendToSenderMultipleRequestDeviceTasks(dtos);
        }

        public void SendMultipleRequestDeviceTasksToRecipient(IList<UpdateTaskRequestDto> dtos)
        {
            _service.SendToRecipientMultipleRequestDeviceTasks(dtos);
        }

        public void RemoveRecipientsMultipleRequestDeviceTasks(IList<UpdateTaskRequestDto> dtos, List<int> recipientIds)
        {
            _service.RemoveRecipientsMultipleRequestDeviceTasks(dtos, recipientIds);
        }
    }
}
