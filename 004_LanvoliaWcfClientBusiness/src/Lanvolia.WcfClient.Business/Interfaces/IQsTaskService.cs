/*
 * Defines batch actions on QS tasks: commit, forward to users, close, cancel, reject, and remove
 * recipients. Task here is the entity type, not System.Threading.Tasks.Task, which this file does
 * not import.
 */
namespace Lanvolia.WcfClient.Business.Interfaces
{
   using System.Collections.Generic;

   using Lanvolia.WcfClient.Common.Entities.Tasks;
   using Lanvolia.WcfClient.Common.Entities.Users;

   public interface IQsTaskService
   {
      void CommitMultipleQsTasks(IEnumerable<Task> tasks);

      /// <summary>
      /// Recipients are passed as User objects here, while recipient removal takes int ids.
      /// </summary>
      void ForwardMultipleQsTasks(IEnumerable<Task> tasks, IEnumerable<User> recipients);

      void CloseMultipleQsTasks(IEnumerable<Task> tasks);

      void CancelMultipleQsTasks(IEnumerable<Task> tasks);

      void RejectMultipleQsTasks(IEnumerable<Task> tasks);

      void RemoveRecipientsMultipleQSTasks(List<Task> tasks, List<int> recipientIds);
   }
}
