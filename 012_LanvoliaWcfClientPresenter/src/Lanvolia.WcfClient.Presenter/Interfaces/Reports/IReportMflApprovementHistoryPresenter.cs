/*
 * Declares the Mfl approvement history report presenter. StartReport returns an awaitable Task,
 * with void methods for copying, a parameterless SetCopyButton, drag and drop, and node selection.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportMflApprovementHistoryPresenter : IAsyncPresenter<IReportMflApprovementHistoryView>, IBasePresenter<IReportMflApprovementHistoryView>
    {
        System.Threading.Tasks.Task StartReport();
        void CopySelectedDevices();
        void SetCopyButton();
        void StartDragDropAction();
        void ShowNodeSelection();
    }
}
