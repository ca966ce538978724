/*
 * Declares the locked-devices report presenter: an awaitable StartReport, a parameterless
 * SetCopyButton, and void methods for copying, drag and drop, and node selection.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportLockedDevicesPresenter : IAsyncPresenter<IReportLockedDevicesView>, IBasePresenter<IReportLockedDevicesView>
    {
        System.Threading.Tasks.Task StartReport();
        void StartDragDropAction();
        void SetCopyButton();
        void CopySelectedDevices();
        void ShowNodeSelection();
    }
}
