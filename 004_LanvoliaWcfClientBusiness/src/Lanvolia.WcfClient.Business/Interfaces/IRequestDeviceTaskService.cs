/*
 * Defines the life cycle of tasks that request a new device. The steps are create, commit, cancel,
 * reject, send back to sender or on to recipient, and adding or removing recipients.
 */
namespace Lanvolia.WcfClient.Business.Interfaces
{
   using System.Collections.Generic;

   using Lanvolia.WcfClient.Common.Entities.Tasks;

   public interface IRequestDeviceTaskService
   {
      void CreateRequestDeviceTask(CreateNewDeviceTaskRequest task);

      /// <summary>
      /// Commit takes the specific RequestDeviceTask type, while every other batch call takes the
      /// general Task entity.
      /// </summary>
      void CommitMultipleRequestDeviceTasks(IEnumerable<RequestDeviceTask> tasks);

      /// <summary>
      /// enforceDeleteTemporaryDevice is passed on for the temporary device behind each task;
      /// reject takes the same flag.
      /// </summary>
      void CancelMultipleRequestDeviceTasks(IEnumerable<Task> tasks, bool enforceDeleteTemporaryDevice);

      void RejectMultipleRequestDeviceTasks(IEnumerable<Task> tasks, bool enforceDeleteTemporaryDevice);

      void AddRecipientsMultilpleRequestDeviceTasks(IEnumerable<Task> tasks, List<int> recipientIds);

      void SendMultipleRequestDeviceTasksToSender(List<Task> tasks);

      void SendMultipleRequestDeviceTasksToRecipient(List<Task> tasks);

      void RemoveRecipientsMultipleRequestDeviceTasks(List<Task> tasks, List<int> recipientIds);
   }
}
