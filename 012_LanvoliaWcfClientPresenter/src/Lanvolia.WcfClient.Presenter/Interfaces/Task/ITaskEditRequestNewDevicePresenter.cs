/*
 * Contract for the presenter behind the new-device request task editor. Beyond the shared commit,
 * reject, cancel and recipient actions, it manages device documents, copies data from a catalog
 * article given by id, answers a read-permission query, and exposes the composed device being
 * edited.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskEditRequestNewDevicePresenter : IPresenter<ITaskEditRequestNewDeviceView>
    {
        /// <summary>
        /// Get-only, so the view can read the presenter's composed device but cannot replace it
        /// through this property.
        /// </summary>
        ComposedDevice Device { get; }
        void CancelTask();
        void Close();
        void CommitTask();
        void RejectTask();
        /// <summary>
        /// The optional flag defaults to false, so a call without an argument runs with it off, and
        /// the bool result reports the outcome to the caller.
        /// </summary>
        bool SaveDevice(bool checkIfTaskShouldBeSentBackToSender = false);
        void TriggerRefreshTaskViewEvent();
        void AddRecipientToTask();
        void ShowNodeDetails(int nodeId);
        void AddNewDocumentFile();
        void AddNewDocumentUrl();
        void ShowDocument(DeviceDocument document);
        void ShowDetailViewForDocument(DeviceDocument document);
        void RemoveSelectedDocument();
        void AddExistingDocument();
        void ShowContactPersons(int nodeId);
        void NavigateToNode(int nodeId);
        bool UserHasReadDevicePropertiesPermission();
        void ShowDeviceDetails();
        void UpdateViewButtons();
        void TransferDataFromCatalogArticle(int catalogArticleId);
        /// <summary>
        /// AddTaskProtocol returns an awaitable Task here, unlike the void versions on the other
        /// task editor presenters, so callers should await it.
        /// </summary>
        System.Threading.Tasks.Task AddTaskProtocol();
        void SendTaskToSender();
        void SendTaskToRecipient();
        void DeleteRecipientFromTask();
        void ToggleTaskReadState(bool markAsUnread);
        void CreateInquiryTask();
        System.Threading.Tasks.Task OnViewLoadedAsync();
        void CancelPendingRequests();
        void ShowAccompanyingInquiryTasks();
        void ShowDeviceHistoryShell();
    }
}
