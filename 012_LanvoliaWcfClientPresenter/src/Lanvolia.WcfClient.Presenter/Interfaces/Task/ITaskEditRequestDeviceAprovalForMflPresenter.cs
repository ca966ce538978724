/*
 * Contract for the presenter of the MFL device approval task editor. Besides the usual commit,
 * reject, cancel and recipient actions, it can forward the task, react to MFL selection, and open
 * details, contact persons or navigation for a node given by id.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskEditRequestDeviceAprovalForMflPresenter : IPresenter<ITaskEditRequestDeviceAprovalForMflView>
    {
        void CancelTask();
        void Close();
        void CommitTask();
        void ForwardTask();
        void RejectTask();
        void SelectMflButtonClicked();
        void TriggerRefreshTaskViewEvent();
        void UpdateViewButtons();
        void AddRecipientToTask();
        /// <summary>
        /// The three node members take an integer node id, so the view passes ids instead of Node
        /// objects.
        /// </summary>
        void ShowNodeDetails(int nodeId);
        void ShowContactPersons(int nodeId);
        void NavigateToNode(int nodeId);
        void AddTaskProtocol();
        void SendTaskToSender();
        void SendTaskToRecipient();
        void ShowDeviceDetails();
        void DeleteRecipientFromTask();
        void ToggleTaskReadState(bool markAsUnread);
        void CreateInquiryTask();
        void CancelPendingRequests();
        System.Threading.Tasks.Task OnViewLoadedAsync();
        void ShowAccompanyingInquiryTasks();
    }
}
