/*
 * Declares the number-of-approvals report presenter. StartReport returns an awaitable Task, and
 * node selection, a parameterless SetCopyButton, copying, and drag and drop return void.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportNumberOfApprovalsPresenter : IAsyncPresenter<IReportNumberOfApprovalsView>, IBasePresenter<IReportNumberOfApprovalsView>
    {
        System.Threading.Tasks.Task StartReport();
        void ShowNodeSelection();
        void SetCopyButton();
        void CopySelectedDevices();
        void StartDragDropAction();
    }
}
