/*
 * Declares the presenter for exporting all parts-list items. Besides an awaitable StartReport, it
 * exposes CurrentDataLanguage as a get-only string and methods to check the start buttons and
 * create an export job per node.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportExportAllPartsListItemsPresenter : IAsyncPresenter<IReportExportAllPartsListItemsView>, IBasePresenter<IReportExportAllPartsListItemsView>
    {
        string CurrentDataLanguage { get; }
        System.Threading.Tasks.Task StartReport();
        void ShowNodeSelection();
        void CheckEnableStartEvaluationButtons();
        void CreateExportJobOfOrderListItemsPerNode();
    }
}
