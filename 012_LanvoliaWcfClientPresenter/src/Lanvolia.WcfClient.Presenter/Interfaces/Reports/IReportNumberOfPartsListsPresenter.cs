/*
 * Declares the number-of-parts-lists report presenter, with an awaitable StartReport, node
 * selection and a get-only CurrentDataLanguage string.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportNumberOfPartsListsPresenter : IAsyncPresenter<IReportNumberOfPartsListsView>, IBasePresenter<IReportNumberOfPartsListsView>
    {
        string CurrentDataLanguage { get; }
        System.Threading.Tasks.Task StartReport();
        void ShowNodeSelection();
    }
}
