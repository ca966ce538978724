/*
 * Contract for the presenter of the project device approval task editor. It has every member of
 * the MFL variant plus SelectProjectButtonClicked, so this editor handles both an MFL selection
 * button and a project selection button. Node actions take an integer id, and OnViewLoadedAsync is
 * the awaitable load step.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskEditRequestDeviceAprovalForProjectPresenter : IPresenter<ITaskEditRequestDeviceAprovalForProjectView>
    {
        void CancelTask();
        void Close();
        void CommitTask();
        void ForwardTask();
        void RejectTask();
        void SelectMflButtonClicked();
        void SelectProjectButtonClicked();
        void TriggerRefreshTaskViewEvent();
        void AddRecipientToTask();
        void ShowNodeDetails(int nodeId);
        void ShowContactPersons(int nodeId);
        void NavigateToNode(int nodeId);
        void AddTaskProtocol();
        void SendTaskToSender();
        void SendTaskToRecipient();
        void ShowDeviceDetails();
        void DeleteRecipientFromTask();
        void ToggleTaskReadState(bool markAsUnread);
        void UpdateViewButtons();
        void CreateInquiryTask();
        void CancelPendingRequests();
        System.Threading.Tasks.Task OnViewLoadedAsync();
        void ShowAccompanyingInquiryTasks();
    }
}
