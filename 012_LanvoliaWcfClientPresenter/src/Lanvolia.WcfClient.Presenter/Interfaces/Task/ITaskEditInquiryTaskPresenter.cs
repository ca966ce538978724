/*
 * Declares the presenter for editing an inquiry task. It shares most commands with the device-task
 * presenter: commit, cancel, send, recipients, protocol and read state. It has ShowTaskDetailView
 * in place of ShowDeviceDetails, and lacks inquiry creation and the accompanying-tasks view.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskEditInquiryTaskPresenter : IPresenter<ITaskEditInquiryTaskView>, IBasePresenter<ITaskEditInquiryTaskView>
    {
        void CancelTask();
        void Close();
        void CommitTask();
        void TriggerRefreshTaskViewEvent();
        void AddTaskProtocol();
        void SendTaskToSender();
        void SendTaskToRecipient();
        void ToggleTaskReadState(bool markAsUnread);
        void UpdateViewButtons();
        void ShowTaskDetailView();
        void DeleteRecipientFromTask();
        void AddRecipientToTask();

        System.Threading.Tasks.Task OnViewLoadedAsync();
        void CancelPendingRequests();
    }
}
