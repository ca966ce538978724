/*
 * Contract for the presenter of the task list, which acts on the tasks selected in the view
 * instead of on a single task. Commit, cancel, reject, forward, send and read-state changes apply
 * to that selection. It also refreshes from an ITaskProvider, builds default and node filter
 * requests, starts drag and drop from device ids, and consolidates tasks.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Lanvolia.WcfClient.Presenter.Tasks.Infrastructure;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskPresenter : IPresenter<ITaskView>
    {
        void CancelSelectedTasks();
        void CommitSelectedTasks();
        void ForwardSelectedTasksToNode();
        /// <summary>
        /// The provider is passed with each call, so the same presenter can refresh from different
        /// task sources, full or not depending on isFullRefresh.
        /// </summary>
        void RefreshTasks(ITaskProvider taskprovider, bool isFullRefresh);
        void RejectSelectedTasks();
        void UpdateViewButtons();
        /// <summary>
        /// Takes an IEnumerable, so one call can open details for several tasks at once.
        /// </summary>
        void ShowTaskDetails(IEnumerable<WcfClient.Common.Entities.Tasks.Task> task);
        void AddRecipientsToTask();
        void RemoveMeAsRecipientFromTask();
        /// <summary>
        /// Accepts any object, so the presenter receives the contextual element without a
        /// compile-time type.
        /// </summary>
        void SetContextualElement(object contextualElement);
        void StartDragDropAction(List<int> deviceIdsToDrag);
        void SendSelectedTasksToSender();
        void SendSelectedTasksToRecipient();
        void ToggleTaskReadState(bool markAsUnread);
        DefaultTaskFilterRequest CreateDefaultTaskFilterRequest();
        NodeTaskFilterRequest CreateNodeTaskFilterRequest();
        void ShowNodeSelection();
        void ShowOpenTasksButtonCheckedChanged(bool isChecked);
        void ConsolidateTasks();
    }
}
