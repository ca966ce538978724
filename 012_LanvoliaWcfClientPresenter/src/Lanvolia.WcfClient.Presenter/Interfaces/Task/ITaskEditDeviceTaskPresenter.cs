/*
 * Declares the presenter for editing a device task: commit and cancel, adding and deleting
 * recipients, sending to sender or recipient, protocol entries, read-state toggling and inquiry
 * creation. OnViewLoadedAsync is its only member that returns an awaitable Task.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskEditDeviceTaskPresenter : IPresenter<ITaskEditDeviceTaskView>, IBasePresenter<ITaskEditDeviceTaskView>
    {
        void CancelTask();
        void Close();
        void CommitTask();
        void AddRecipientToTask();
        void ShowDeviceDetails();
        void TriggerRefreshTaskViewEvent();
        void AddTaskProtocol();
        void SendTaskToSender();
        void SendTaskToRecipient();
        void DeleteRecipientFromTask();
        void ToggleTaskReadState(bool markAsUnread);
        void UpdateViewButtons();
        void CreateInquiryTask();
        void CancelPendingRequests();
        System.Threading.Tasks.Task OnViewLoadedAsync();
        void ShowAccompanyingInquiryTasks();
    }
}
