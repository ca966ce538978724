/*
 * Defines the life cycle of tasks that request node permissions. The steps are create, commit with
 * chosen functions, forward to a node, cancel, reject, send to sender or recipient, and adding or
 * removing recipients.
 */
namespace Lanvolia.WcfClient.Business.Interfaces
{
   using System.Collections.Generic;

   using Lanvolia.WcfClient.Common.Entities.Tasks;
   using Lanvolia.WcfClient.Common.Enums;

   public interface IRequestNodePermissionTaskService
   {
      void CreateRequestNodePermissionTask(CreateNodePermissionTaskRequest task);

      /// <summary>
      /// Commits one task at a time, together with the list of NodePermissionFunction values to
      /// grant; the other actions work in batches.
      /// </summary>
      void CommitRequestNodePermissionsTask(RequestNodePermissionTask task, List<NodePermissionFunction> permissions);

      /// <summary>
      /// Forwards by node id, not to a list of users.
      /// </summary>
      void ForwardMultipleRequestNodePermissionTasks(IEnumerable<Task> tasks, int nodeId);

      void CancelMultipleRequestNodePermissionTasks(IEnumerable<Task> tasks);

      void RejectMultipleRequestNodePermissionTasks(IEnumerable<Task> tasks);

      /// <summary>
      /// Recipients are given as user ids.
      /// </summary>
      void AddRecipientsMultilpleRequestPermissionTasks(List<Task> tasks, List<int> recipientIds);

      void SendMultipleRequestNodePermissionTasksToSender(List<Task> tasks);

      void SendMultipleRequestNodePermissionTasksToRecipient(List<Task> tasks);

      void RemoveRecipientsMultipleRequestNodePermissionTasks(List<Task> tasks, List<int> recipientIds);
   }
}
