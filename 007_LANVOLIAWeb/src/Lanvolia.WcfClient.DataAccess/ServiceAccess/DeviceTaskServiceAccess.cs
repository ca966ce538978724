/*
 * Acts on batches of device tasks through the task contract: commit, create, forward, cancel, send
 * back and forth, and remove recipients. Each method forwards its DTOs unchanged, and forwarding
 * is the only step that reshapes an argument.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class DeviceTaskServiceAccess : IDeviceTaskServiceAccess
    {
        private readonly IWcfTaskService _service;

        public DeviceTaskServiceAccess(IWcfTaskService service)
        {
            _service = service;
        }

        public void CommitMultipleDeviceTasks(List<UpdateTaskRequestDto> dtos)
        {
            _service.CommitMultipleDeviceTasks(dtos);
        }

        public void CreateDeviceTask(CreateDeviceTaskRequestDto request)
        {
            _service.CreateDeviceTask(request);
        }

        public void ForwardMultipleDeviceTasks(IList<UpdateTaskRequestDto> updateTaskRequestDtos, IEnumerable<int> recipientIds)
        {
            // Forwarding maps to AddRecipientsMultipleDeviceTasks. recipientIds is run once by
            // ToList, and a null sequence throws ArgumentNullException before the call.
            _service.AddRecipientsMultipleDeviceTasks(updateTaskRequestDtos, recipientIds.ToList());
        }

        public void CancelMultipleDeviceTasks(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.CancelMultipleDeviceTasks(taskDtos);
        }

        public void SendMultipleDeviceTasksToSender(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.SendToSenderMultipleDeviceTasks(taskDtos);
        }

        public void SendMultipleDeviceTasksToRecipient(IList<UpdateTaskRequestDto> taskDtos)
        {
            _service.SendToRecipientMultipleDeviceTasks(taskDtos);
        }

        public void RemoveRecipientsMultipleDeviceTasks(IList<UpdateTaskRequestDto> taskDtos, List<int> recipientIds)
        {
            // The recipient list is passed straight through with no copy, unlike forwarding above.
            _service.RemoveRecipientsMultipleDeviceTasks(taskDtos, recipientIds);
        }
    }
}
