/*
 * Contract for the presenter of the permission request task editor. It commits or rejects the
 * requested permissions, forwards the task, and handles node selection, node details, contact
 * persons and navigation by node id. It also covers the shared recipient, protocol, read-state and
 * inquiry-task actions.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskEditRequestPermissionsPresenter : IPresenter<ITaskEditRequestPermissionsView>
    {
        void CancelTask();
        void Close();
        void CommitRequestedPermissions();
        void ForwardTask();
        void RejectRequestedPermissions();
        /// <summary>
        /// SaveAndClose returns a bool while Close returns nothing, so only the saving path reports
        /// an outcome.
        /// </summary>
        bool SaveAndClose();
        void SelectNodeButtonClicked();
        void TriggerRefreshTaskViewEvent();
        void UpdateViewButtons();
        void AddRecipientToTask();
        void ShowNodeDetails(int nodeId);
        void ShowContactPersons(int nodeId);
        void NavigateToNode(int nodeId);
        void AddProtocol();
        void SendTaskToSender();
        void SendTaskToRecipient();
        void DeleteRecipientFromTask();
        void ToggleTaskReadState(bool markAsUnread);
        void CreateInquiryTask();
        void CancelPendingRequests();
        System.Threading.Tasks.Task OnViewLoadedAsync();
        void ShowAccompanyingInquiryTasks();
    }
}
