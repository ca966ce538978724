/*
 * Contract for the presenter of the token task editor. Besides the common commit, reject, cancel,
 * protocol and recipient actions, it can show the devices for a token identified by its Guid
 * value.
 */
using System;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskEditTokenTaskPresenter : IPresenter<ITaskEditTokenTaskView>
    {
        void CancelTask();
        void Close();
        void CommitTask();
        void AddRecipientToTask();
        void RejectTask();
        bool SaveAndClose();
        void TriggerRefreshTaskViewEvent();
        /// <summary>
        /// Takes a non-nullable Guid, while the view's TokenValue is nullable, so callers must have
        /// a value in hand before calling.
        /// </summary>
        void ShowDevicesForToken(Guid tokenValue);
        void AddProtocol();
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
