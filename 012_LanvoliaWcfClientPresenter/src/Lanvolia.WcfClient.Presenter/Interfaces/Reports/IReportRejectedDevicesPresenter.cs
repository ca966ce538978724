/*
 * Declares the rejected-devices report presenter, with only an awaitable StartReport and node
 * selection beyond its base contracts.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportRejectedDevicesPresenter : IAsyncPresenter<IReportRejectedDevicesView>, IBasePresenter<IReportRejectedDevicesView>
    {
        System.Threading.Tasks.Task StartReport();
        void ShowNodeSelection();
    }
}
