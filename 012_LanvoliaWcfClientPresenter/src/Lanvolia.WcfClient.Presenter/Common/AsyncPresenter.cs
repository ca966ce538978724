/*
 * Base presenter whose view-loaded hook returns a Task, so derived presenters can do asynchronous
 * work when their view loads.
 */
using System.Threading.Tasks;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Common
{
    public abstract class AsyncPresenter<TView> : BasePresenter<TView>,
                                                  IAsyncPresenter<TView> where TView : IView
    {
        protected AsyncPresenter(IApplicationContextProvider applicationContextProvider,
                                 IShowMessage showMessage) : base(applicationContextProvider, showMessage)
        {
        }

        public virtual Task OnViewLoaded()
        {
            // Default hook with no work: it queues an empty delegate on the thread pool and
            // returns that task.
            return Task.Run(() => { });
        }
    }
}
