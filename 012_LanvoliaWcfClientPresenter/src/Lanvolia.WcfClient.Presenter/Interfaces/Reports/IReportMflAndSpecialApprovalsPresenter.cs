/*
 * Declares the Mfl-and-special-approvals report presenter. StartReport returns an awaitable Task,
 * beside void methods for node choice, copying, a parameterless SetCopyButton, and drag and drop.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportMflAndSpecialApprovalsPresenter : IAsyncPresenter<IReportMflAndSpecialApprovalsView>, IBasePresenter<IReportMflAndSpecialApprovalsView>
    {
        System.Threading.Tasks.Task StartReport();
        void ShowNodeSelection();
        void CopySelectedDevices();
        void SetCopyButton();
        void StartDragDropAction();
    }
}
