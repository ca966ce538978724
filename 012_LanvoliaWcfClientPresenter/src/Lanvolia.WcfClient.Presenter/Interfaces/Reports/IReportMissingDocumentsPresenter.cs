/*
 * Declares the missing-documents report presenter. StartReport returns an awaitable Task, while
 * copying, selection change, drag and drop, and node selection return void.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportMissingDocumentsPresenter : IAsyncPresenter<IReportMissingDocumentsView>, IBasePresenter<IReportMissingDocumentsView>
    {
        System.Threading.Tasks.Task StartReport();
        void CopySelectedDevices();
        void SelectedDeviceChanged();
        void StartDragDropAction();
        void ShowNodeSelection();
    }
}
