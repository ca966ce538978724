/*
 * Declares the devices-without-project-or-Mfl-link report presenter. StartReport returns an
 * awaitable Task, and the other methods for selection, copying, drag and drop, and node choice
 * return void.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportDevicesWithoutProjectOrMflLinkPresenter : IAsyncPresenter<IReportDevicesWithoutProjectOrMflLinkView>, IBasePresenter<IReportDevicesWithoutProjectOrMflLinkView>
    {
        System.Threading.Tasks.Task StartReport();
        void SelectedDeviceChanged();
        void CopySelectedDevices();
        void StartDragDropAction();
        void ShowNodeSelection();
    }
}
