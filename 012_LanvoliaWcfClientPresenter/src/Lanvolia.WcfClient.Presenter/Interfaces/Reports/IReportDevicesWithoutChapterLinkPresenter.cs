/*
 * Declares the devices-without-chapter-link report presenter. StartReport returns a Task to await,
 * while the selection, copy, drag-and-drop and node-choice methods return void.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportDevicesWithoutChapterLinkPresenter : IAsyncPresenter<IReportDevicesWithoutChapterLinkView>, IBasePresenter<IReportDevicesWithoutChapterLinkView>
    {
        System.Threading.Tasks.Task StartReport();
        void SelectedDeviceChanged();
        void CopySelectedDevices();
        void StartDragDropAction();
        void ShowNodeSelection();
    }
}
