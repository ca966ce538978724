/*
 * Declares a report presenter whose StartReport returns a Task that callers can await. It sits
 * beside void methods for node selection, device selection, drag and drop, and copying.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportDevicesUsedAtPartslistsPresenter : IAsyncPresenter<IReportDevicesUsedAtPartslistsView>, IBasePresenter<IReportDevicesUsedAtPartslistsView>
    {
        System.Threading.Tasks.Task StartReport();
        void ShowNodeSelection();
        void SelectedDeviceChanged();
        void StartDragDropAction();
        void CopySelectedDevices();
    }
}
