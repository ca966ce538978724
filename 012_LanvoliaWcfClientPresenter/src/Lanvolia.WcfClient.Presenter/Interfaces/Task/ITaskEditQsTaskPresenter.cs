/*
 * Contract for the presenter behind the quality-check task editor, called by its view. Unlike
 * every other task editor presenter here it has no CancelTask, and it supplies manufacturer data
 * through GetManufacturerList and can create a device task.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskEditQsTaskPresenter : IPresenter<ITaskEditQsTaskView>
    {
        void Close();
        void CommitTask();
        void AddRecipientToTask();
        List<Manufacturer> GetManufacturerList();
        void RejectTask();
        void SaveAndClose();
        void TriggerRefreshTaskViewEvent();
        void CreateDeviceTask();
        void AddTaskProtocol();
        void UpdateViewButtons();
        void DeleteRecipientFromTask();
        void ToggleTaskReadState(bool markAsUnread);
        void CancelPendingRequests();
        System.Threading.Tasks.Task OnViewLoadedAsync();
    }
}
