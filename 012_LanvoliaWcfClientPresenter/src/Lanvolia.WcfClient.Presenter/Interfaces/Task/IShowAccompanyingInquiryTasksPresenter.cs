/*
 * Declares the presenter for accompanying inquiry tasks. It has an awaitable OnViewLoadedAsync, a
 * method to cancel pending requests, and commands to show a task's details or create an inquiry
 * task.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface IShowAccompanyingInquiryTasksPresenter : IPresenter<IShowAccompanyingInquiryTasksView>, IBasePresenter<IShowAccompanyingInquiryTasksView>
    {
        System.Threading.Tasks.Task OnViewLoadedAsync();
        void ShowInquiryTaskDetailView();
        void CancelPendingRequests();
        void CreateInquiryTask();
    }
}
