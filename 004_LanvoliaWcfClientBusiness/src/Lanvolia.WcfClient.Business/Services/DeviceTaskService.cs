/*
 * Turns device task entities into update DTOs and hands each batch to one injected service access
 * object, with one call per operation. Each batch method walks the tasks, copies each task's Id
 * and protocol entry into an UpdateTaskRequestDto, and calls the access object only after the
 * whole list is built. A task whose Id has no value therefore stops the operation before anything
 * is sent. Every batch method except commit turns a null protocol entry into an empty string, and
 * the class keeps no state beyond the access reference.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;

namespace Lanvolia.WcfClient.Business.Services
{
    public class DeviceTaskService : ServiceBase, IDeviceTaskService
    {
        /// <summary>
        /// Receives every outgoing call. It is set once in the constructor and is readonly, so all
        /// operations of an instance share the same access object.
        /// </summary>
        private readonly IDeviceTaskServiceAccess _deviceTaskServiceAccess;

        public DeviceTaskService(IDeviceTaskServiceAccess deviceTaskServiceAccess)
        {
            _deviceTaskServiceAccess = deviceTaskServiceAccess;
        }


        public void CreateDeviceTask(CreateDeviceTaskRequest request)
        {
            // AutoMapper needs a map configured for this type pair; the mapped DTO is passed on as
            // is, with no further changes here.
            var deviceTask = Mapper.Map<CreateDeviceTaskRequest, CreateDeviceTaskRequestDto>(request);
            _deviceTaskServiceAccess.CreateDeviceTask(deviceTask);
        }

        /// <summary>
        /// Unlike the other batch methods, the protocol entry is copied as given, so a null entry
        /// reaches the access object as null rather than as an empty string. An empty task sequence
        /// still results in one call with an empty list.
        /// </summary>
        public void CommitMultipleDeviceTasks(IEnumerable<DeviceTask> tasks)
        {
            List<UpdateTaskRequestDto> updateTasks = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                // Reading Id.Value on a task without an Id throws, and because the access call
                // comes after the loop, no partial batch is sent.
                UpdateTaskRequestDto updateTask = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = task.ProtocolEntryToAdd,
                };

                updateTasks.Add(updateTask);
            }
            _deviceTaskServiceAccess.CommitMultipleDeviceTasks(updateTasks);
        }

        /// <summary>
        /// Recipients are reduced to their ids once, before the tasks are walked, and the same id
        /// list applies to every task in the batch.
        /// </summary>
        public void ForwardMultipleDeviceTasks(IEnumerable<Lanvolia.WcfClient.Common.Entities.Tasks.Task> tasks, IEnumerable<User> recipients)
        {
            IList<UpdateTaskRequestDto> updateTasks = new List<UpdateTaskRequestDto>();
            // Users without an Id are dropped silently rather than failing: recipients with Ids 3,
            // none and 7 become [3, 7]. The cast cannot fail because the HasValue filter runs
            // before it.
            List<int> recipientIds = recipients.Where(recipient => recipient.Id.HasValue).Select(recipient => (int)recipient.Id).ToList();

            foreach (var task in tasks)
            {
                // Null and empty protocol entries both become string.Empty, so the access layer
                // receives no null entries from this method.
                UpdateTaskRequestDto updateTask = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };

                updateTasks.Add(updateTask);
            }
            // If no recipient had an Id, the call still happens, with an empty id list.
            _deviceTaskServiceAccess.ForwardMultipleDeviceTasks(updateTasks, recipientIds);
        }

        /// <summary>
        /// Builds the same DTO shape as forwarding but carries no recipient data; only the access
        /// method differs.
        /// </summary>
        public void CancelMultipleDeviceTasks(IEnumerable<Lanvolia.WcfClient.Common.Entities.Tasks.Task> tasks)
        {
            IList<UpdateTaskRequestDto> updateTasks = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                UpdateTaskRequestDto updateTask = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };

                updateTasks.Add(updateTask);
            }
            _deviceTaskServiceAccess.CancelMultipleDeviceTasks(updateTasks);
        }

        /// <summary>
        /// The sender and recipient variants build identical lists; the only difference between
        /// them here is which access method is called.
        /// </summary>
        public void SendMultipleDeviceTasksToRecipient(IEnumerable<Lanvolia.WcfClient.Common.Entities.Tasks.Task> tasks)
        {
            IList<UpdateTaskRequestDto> updateTasks = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                UpdateTaskRequestDto updateTask = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };

                updateTasks.Add(updateTask);
            }
            _deviceTaskServiceAccess.SendMultipleDeviceTasksToRecipient(updateTasks);
        }

        public void SendMultipleDeviceTasksToSender(IEnumerable<Lanvolia.WcfClient.Common.Entities.Tasks.Task> tasks)
        {
            IList<UpdateTaskRequestDto> updateTasks = new List<UpdateTaskRequestDto>();
            foreach (var task in tasks)
            {
                UpdateTaskRequestDto updateTask = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };

                updateTasks.Add(updateTask);
            }
            _deviceTaskServiceAccess.SendMultipleDeviceTasksToSender(updateTasks);
        }

        /// <summary>
        /// Recipient ids are passed through unchanged, so unlike forwarding, no filtering of
        /// missing ids happens here and the caller supplies plain ints.
        /// </summary>
        public void RemoveRecipientsMultipleDeviceTasks(IEnumerable<Lanvolia.WcfClient.Common.Entities.Tasks.Task> tasks,
            List<int> recipientIds)
        {
            IList<UpdateTaskRequestDto> updateTasks = new List<UpdateTaskRequestDto>();

            foreach (var task in tasks)
            {
                UpdateTaskRequestDto updateTask = new UpdateTaskRequestDto
                {
                    TaskId = task.Id.Value,
                    ProtocolEntryToAdd = string.IsNullOrEmpty(task.ProtocolEntryToAdd) ? string.Empty : task.ProtocolEntryToAdd
                };

                updateTasks.Add(updateTask);
            }
            _deviceTaskServiceAccess.RemoveRecipientsMultipleDeviceTasks(updateTasks, recipientIds);
        }
    }
}
