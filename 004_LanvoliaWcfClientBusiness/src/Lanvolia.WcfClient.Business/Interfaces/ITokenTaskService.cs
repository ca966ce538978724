/*
 * Defines the life cycle of token tasks: create, commit, forward, cancel, reject, send to sender
 * or recipient, and remove recipients.
 */
namespace Lanvolia.WcfClient.Business.Interfaces
{
   using System.Collections.Generic;

   using Lanvolia.WcfClient.Common.Entities.Tasks;

   public interface ITokenTaskService
   {
      void CreateTokenTask(CreateTokenTaskRequest request);

      void CommitMultipleTokenTasks(IEnumerable<TokenTask> tasks);

      /// <summary>
      /// Recipients are int ids here, unlike QS and manufacturer tasks, which forward to User
      /// objects.
      /// </summary>
      void ForwardMultipleTokenTasks(IEnumerable<Task> tasks, List<int> recipients);

      void CancelMultipleTokenTasks(IEnumerable<Task> tasks);

      void RejectMultipleTokenTasks(IEnumerable<Task> tasks);

      void SendMultipleTokenTasksToSender(List<Task> tasks);

      void SendMultipleTokenTasksToRecipient(List<Task> tasks);

      void RemoveRecipientsMultipleTokenTasks(List<Task> tasks, List<int> recipientIds);
   }
}
