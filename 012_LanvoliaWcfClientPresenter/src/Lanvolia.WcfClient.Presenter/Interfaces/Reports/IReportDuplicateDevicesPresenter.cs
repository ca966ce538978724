/*
 * Declares the duplicate-devices report presenter. Unlike the other report presenters here, its
 * StartReport takes a bool for ignoring empty article numbers, and it returns a Task to await.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportDuplicateDevicesPresenter : IAsyncPresenter<IReportDuplicateDevicesView>, IBasePresenter<IReportDuplicateDevicesView>
    {
        System.Threading.Tasks.Task StartReport(bool ignoreEmptyArticleNumbers);
        void CopySelectedDevices();
        void StartDragDropAction();
        void SelectedDeviceChanged();
        void ShowNodeSelection();
    }
}
