/*
 * Defines the contract for project tasks that carry devices through create, commit, forward,
 * cancel, reject and send. It also covers adding or removing recipients and moving a task to
 * another node. Most batch methods take AddDeviceToProjectTask items.
 */
namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System.Collections.Generic;

    using Lanvolia.WcfClient.Common.Entities.Tasks;

    public interface IProjectTaskService
    {
        void CreateProjectTask(CreateProjectTaskRequest request);

        void CommitProjectTask(IEnumerable<AddDeviceToProjectTask> tasks);

        void ForwardMultipleProjectTasks(IEnumerable<AddDeviceToProjectTask> tasks, int nodeId);

        /// <summary>
        /// When enforceDeleteTemporaryDevice is set, it is passed on for the temporary devices
        /// linked to the tasks; RejectMultipleProjectTasks takes the same flag.
        /// </summary>
        void CancelMultipleProjectTasks(IEnumerable<AddDeviceToProjectTask> tasks, bool enforceDeleteTemporaryDevice);

        void RejectMultipleProjectTasks(IEnumerable<AddDeviceToProjectTask> tasks, bool enforceDeleteTemporaryDevice);

        void AddRecipientsMultilpleProjectTasks(List<AddDeviceToProjectTask> tasks, List<int> recipientIds);

        void SendMultipleProjectTasksToSender(List<AddDeviceToProjectTask> tasks);

        void SendMultipleProjectTasksToRecipient(List<AddDeviceToProjectTask> tasks);

        void UpdateNodeInProjectTask(int taskId, int nodeId);

        /// <summary>
        /// Unlike the other batch methods here, this one takes the general Task entity list instead
        /// of AddDeviceToProjectTask.
        /// </summary>
        void RemoveRecipientsMultipleProjectTasks(List<Task> tasks, List<int> recipientIds);
    }
}
