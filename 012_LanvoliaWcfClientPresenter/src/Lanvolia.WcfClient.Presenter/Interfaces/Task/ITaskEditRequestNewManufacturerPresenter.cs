/*
 * Contract for the presenter behind the new-manufacturer request task editor. Its actions are
 * named CommitNewManufacturer, RejectNewManufacturer and AddProtocol. It adds MarkAsChanged and
 * TryToLoadHomepage, which takes the URL as a plain string.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskEditRequestNewManufacturerPresenter : IPresenter<ITaskEditRequestNewManufacturerView>
    {
        void CancelTask();
        void Close();
        void CommitNewManufacturer();
        void AddRecipientToTask();
        void MarkAsChanged();
        void RejectNewManufacturer();
        /// <summary>
        /// Returns a bool, unlike Close, so callers get an outcome back from saving.
        /// </summary>
        bool SaveAndClose();
        void TriggerRefreshTaskViewEvent();
        void TryToLoadHomepage(string url);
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
