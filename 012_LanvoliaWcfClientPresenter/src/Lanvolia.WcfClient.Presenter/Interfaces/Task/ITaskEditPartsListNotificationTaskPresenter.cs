/*
 * Lists the operations that the parts-list notification task editor can trigger on its presenter,
 * from committing, rejecting or cancelling the task to managing recipients and protocol entries.
 * OnViewLoadedAsync is the only member here that returns an awaitable Task, so callers can await
 * the initial load.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskEditPartsListNotificationTaskPresenter : IPresenter<ITaskEditPartsListNotificationTaskView>
    {
        void CancelTask();
        void Close();
        void CommitTask();
        void AddRecipientToTask();
        void RejectTask();
        void TriggerRefreshTaskViewEvent();
        void ShowPartsListItemsForPartsList();
        void ShowPartsListDetailView();
        void AddTaskProtocol();
        void SendTaskToSender();
        void SendTaskToRecipient();
        void UpdateViewButtons();
        void DeleteRecipientFromTask();
        void CreateInquiryTask();
        void ToggleTaskReadState(bool markAsUnread);
        void CancelPendingRequests();
        /// <summary>
        /// System.Threading.Tasks is spelled out because Task inside this namespace resolves to the
        /// Interfaces.Task namespace.
        /// </summary>
        System.Threading.Tasks.Task OnViewLoadedAsync();
        void ShowAccompanyingInquiryTasks();
    }
}
