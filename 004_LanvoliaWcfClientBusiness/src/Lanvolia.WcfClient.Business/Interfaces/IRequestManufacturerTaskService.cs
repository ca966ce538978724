/*
 * Defines the life cycle of tasks that request a new manufacturer. The steps are create, commit,
 * forward to users, cancel, reject, send to sender or recipient, and remove recipients.
 */
namespace Lanvolia.WcfClient.Business.Interfaces
{
   using System.Collections.Generic;

   using Lanvolia.WcfClient.Common.Entities.Tasks;
   using Lanvolia.WcfClient.Common.Entities.Users;

   public interface IRequestManufacturerTaskService
   {
      /// <summary>
      /// Takes RequestManufacturerTask items even though the parameter is named in the singular.
      /// </summary>
      void CommitMultipleRequestNewManufacturerTasks(IEnumerable<RequestManufacturerTask> task);

      void CreateRequestManufacturerTask(CreateManufacturerTaskRequest request);

      /// <summary>
      /// Recipients are User objects here, while RemoveRecipients takes int ids.
      /// </summary>
      void ForwardMultipleRequestManufacturerTasks(IEnumerable<Task> tasks, IEnumerable<User> recipients);

      void CancelMultipleRequestManufacturerTasks(IEnumerable<Task> tasks);

      void RejectMultipleRequestManufacturerTasks(IEnumerable<Task> tasks);

      void SendMultipleRequestManufacturerTasksToSender(List<Task> tasks);

      void SendMultipleRequestManufacturerTasksToRecipient(List<Task> tasks);

      void RemoveRecipientsMultipleRequestManufacturerTasks(List<Task> tasks, List<int> recipientIds);
   }
}
